/*
 * Advances the host clock with Host.Wait and reads transforms, particle systems, texts and the log
 * to check timed effects. These are button entrance animations, a daub's particle effect and
 * floating score, a collection item flying to a panel, rewards popping in, a pop-up hiding, and
 * the power-up indicator and bar flash. Each test starts from Game.Start or Game.Round, and
 * several end with Game.NoErrors to show the engine recorded no errors meanwhile.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests
{
    [Fact]
    public void ButtonsAnimateOneByOneEndInPlaceAndEnableTheNextGroup()
    {
        Game.Start();
        AnimationManager second = Game.Find<AnimationManager>("ButtonsAnimation2");
        // The first group's targets are gathered up front so their final scale and position can be
        // checked once the second group has been enabled.
        Transform[] first = Game.Find<AnimationManager>("ButtonsAnimation").objectsToAnimate.Select(a => a.objectToAnim).ToArray();
        Assert.False(second.enabled);
        Host.Wait(3.5f);
        Assert.True(second.enabled);
        // Only x and y of the scale are compared; z is forced to 1.
        Assert.All(first, t => Assert.Equal(Vector3.one, new Vector3(t.localScale.x, t.localScale.y, 1)));
        Assert.All(first, t => Assert.Equal(Vector3.zero, t.localPosition));
        Transform moved = second.objectsToAnimate.First(a => a.StateName == ButtonAnimation.states.Move).objectToAnim;
        Transform spun = second.objectsToAnimate.First(a => a.StateName == ButtonAnimation.states.Rotate360).objectToAnim;
        Host.Wait(0.4f);
        Assert.Equal(Vector3.zero, moved.localPosition);
        float turned = spun.localEulerAngles.z;
        Host.Wait(0.1f);
        // The spin advances 120 degrees over 0.1 s, compared after rounding to whole degrees.
        Assert.Equal(120, spun.localEulerAngles.z - turned, 0);
        Game.NoErrors();
    }

    [Fact]
    public void ADaubsLoopingEffectStopsAndGoesAndItsScoreRisesAndGoes()
    {
        Game.Round(1);
        // Nine seconds of play lets enough balls be called for the card to have two called cells.
        Host.Wait(9);
        GamePlay card = Game.Find<GamePlay>("Card0");
        Button[] cells = Game.Cells(card).Take(2).ToArray();
        cells[0].onClick.Invoke();
        // The cell's name holds its row digit first and its column digit third, which become the
        // bonus position, so the second daub lands on a CoinBoost cell.
        card.cardPowerupManagerInst.SetBonusAtPosition(PowerUp.CoinBoost, new Position { x = cells[1].name[0] - '0', y = cells[1].name[2] - '0' });
        cells[1].onClick.Invoke();
        Host.Wait(0.1f);
        Transform coins = Game.Find("CoinBoostEffect(Clone)").transform;
        Assert.Equal("Effects", coins.GetComponent<Renderer>().sortingLayerName);
        Assert.True(coins.GetComponent<ParticleSystem>().enableEmission);
        Vector3 start = coins.position;
        Transform effect = Game.Find("EffectParent").transform.Cast<Transform>().Single(t => t.name == "ProperDaubEffect(Clone)");
        Assert.NotNull(effect.GetComponent<CFX_AutoStopLoopedEffect>());
        Text score = Game.Find<Text>("ScoreLabel(Clone)");
        Assert.InRange(int.Parse(score.text), 1, 8);
        float y = score.transform.position.y;
        Host.Wait(1);
        Assert.True(score.transform.position.y > y);
        // One second later the coin effect is 30 units from where it started.
        Assert.Equal(30, Vector3.Distance(start, coins.position), 0);
        Assert.True(effect.GetComponent<ParticleSystem>().IsAlive());
        Host.Wait(2.5f);
        // Unity's overloaded equality reports a destroyed object as null, so both the score label
        // and the looping effect are gone 3.5 s after the daubs.
        Assert.True(score == null);
        Assert.True(effect == null);
        Game.NoErrors();
    }

    [Fact]
    public void TheCollectionItemFliesToItsTargetAndGoes()
    {
        Game.Start();
        Game.Send("Lobby", "LoadScene", "summeryScene");
        GameObject from = Game.Find("chestImg"), to = Game.Find("keyPanel");
        from.transform.position = new Vector3(-300, 0, 0);
        to.transform.position = new Vector3(300, 200, 0);
        CollectionEffect.instance.MovementEffect(from, to);
        Transform copy = Game.Find("NewGo").transform;
        Assert.Equal("Canvas", copy.parent.name);
        // By 1.3 s the copy has reached the target and begun to fade; by 1.9 s it has been
        // destroyed.
        Host.Wait(1.3f);
        Assert.True(Vector3.Distance(copy.position, to.transform.position) < 1);
        Assert.True(copy.GetComponent<Image>().color.a < 1);
        Host.Wait(0.6f);
        Assert.True(copy == null);
    }

    [Fact]
    public void TheRewardsPopInOneASecondWithTheirSound()
    {
        Game.Start();
        Game.Send("Lobby", "LoadScene", "summeryScene");
        Game.Log.Clear();
        Transform[] rewards = Game.Find("Rewards").transform.Cast<Transform>().ToArray();
        Host.Wait(1.1f);
        // Each reward pops with one "Sound: clip" log line, one a second: after 1.1 s the first is
        // scaled past 1.8 while the second is still at 1.
        Assert.Equal(1, Game.Log.Count(l => l == "Sound: clip"));
        Assert.True(rewards[0].localScale.x > 1.8f);
        Assert.Equal(Vector3.one, rewards[1].localScale);
        Host.Wait(1);
        Assert.Equal(Vector3.one, new Vector3(rewards[0].localScale.x, rewards[0].localScale.y, 1));
        Assert.Equal(2, Game.Log.Count(l => l == "Sound: clip"));
    }

    [Fact]
    public void APopUpShowsWithItsSoundAndHidesHalfASecondLater()
    {
        Game.Start();
        Game.Send("Shop", "loadkeyInfo");
        Game.Log.Clear();
        popUpManagement popUp = Game.Find<popUpManagement>("donthavePanel");
        popUp.showThePanel();
        Assert.True(popUp.gameObject.activeSelf);
        popUp.hideThePanel();
        // Hiding takes more than 0.4 s and no more than 0.6 s before the panel deactivates; two
        // sounds are logged in all across the show and the hide.
        Host.Wait(0.4f);
        Assert.True(popUp.gameObject.activeSelf);
        Host.Wait(0.2f);
        Assert.False(popUp.gameObject.activeSelf);
        Assert.Equal(2, Game.Log.Count(l => l.StartsWith("Sound: ")));
    }

    [Fact]
    public void TheIndicatorCardPreviewsAndPowerUpBarFlashRun()
    {
        Game.Round(1);
        Transform indicator = Game.Find("PowerUpIndicator").transform;
        float furthest = -200;
        // The indicator's furthest x over 50 frames must land between -142 and -140.
        for (int frame = 0; frame < 50; frame++) { Host.Wait(Host.FrameTime); furthest = System.Math.Max(furthest, indicator.localPosition.x); }
        Assert.InRange(furthest, -142, -140);
        Game.Send("PowerUpBar", "CheckImgePlaced");
        Assert.True(Game.Find("whiteImage").activeSelf);
        // The white flash from CheckImgePlaced is off again within 2.6 s, while the indicator
        // stays within its range.
        Host.Wait(2.6f);
        Assert.False(Game.Find("whiteImage").activeSelf);
        Assert.InRange(indicator.localPosition.x, -200, -140);
        Game.Send("GameController", "LoadScene", "cardSelection");
        Host.Wait(0.5f);
        Assert.Equal(2, Game.Find("cardPanel").transform.childCount);
        Game.NoErrors();
    }
}
