using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the loser panel: counts down on its text, one second a step, and hides the panel at zero.
/// </summary>
public class countDownTimer4LoserPanel : MonoBehaviour
{
    public Text countDownText;
    public int countDownTime = 3;

    public void StartCountDown()
    {
        StopAllCoroutines();
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        for (int secondsLeft = countDownTime; secondsLeft > 0; secondsLeft--)
        {
            countDownText.text = secondsLeft.ToString();
            yield return new WaitForSeconds(1f);
        }
        gameObject.SetActive(false);
    }
}
