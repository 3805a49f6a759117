/*
 * Creates two cards from cardPrefab under cardPanel, 0.2 s apart, and lets two buttons swap which
 * one sits at posInsideGame while the other moves to posOutSide; both handlers need the coroutine
 * to have created both cards.
 */
using UnityEngine;

public class MultipleCardManager : MonoBehaviour {

    public static int nCardSelected;

    public GameObject cardPanel;
    public GameObject cardPrefab;
    public GameObject card1;
    public GameObject card2;
    Vector3 posInsideGame = new Vector3(156.45f, 16f, 0.0f);
    Vector3 posOutSide = new Vector3(156.45f, -500f, 0.0f);

    void Start() {
        print("Woohoo");
        print("nCardSelected");
        StartCoroutine(loadCard());
    }

    System.Collections.IEnumerator loadCard() {
        yield return new WaitForSeconds(.2f);
        Vector3 pos = new Vector3(156.45f, 16f, 2f);
        card1 = Instantiate(cardPrefab, pos, cardPanel.transform.rotation) as GameObject;
        // SetParent with false keeps the transform's local values, so pos becomes the card's local
        // position; card2 starts at y -504.
        card1.transform.SetParent(cardPanel.transform, false);

        yield return new WaitForSeconds(.2f);
        pos = new Vector3(156.45f, -504f, 2f);
        card2 = Instantiate(cardPrefab, pos, cardPanel.transform.rotation) as GameObject;
        card2.transform.SetParent(cardPanel.transform, false);
    }

    public void OnClickBtnCard1() {
        // Lerp with t = 1 returns its second argument, so each card jumps straight to its target.
        card1.transform.localPosition = Vector3.Lerp(posOutSide, posInsideGame, 1f);
        card2.transform.localPosition = Vector3.Lerp(posInsideGame, posOutSide, 1f);
    }

    public void OnClickBtnCard2() {
        card2.transform.localPosition = Vector3.Lerp(posOutSide, posInsideGame, 1f);
        card1.transform.localPosition = Vector3.Lerp(posInsideGame, posOutSide, 1f);
    }

    void Update() {

    }
}
