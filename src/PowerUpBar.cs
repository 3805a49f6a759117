/*
 * Plays a power-up highlight when CheckImgePlaced is called. It shakes the bar's rotation, pulses
 * the white image, and shows the white and effect images for 2.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PowerUpBar : MonoBehaviour
{
    public GameObject whiteImage;
    public GameObject effectImage;

    Transform powerUpBar;

    void Start()
    {
        powerUpBar = transform;
        if (powerUpBar == null)
        {
            return;
        }
    }

    public void CheckImgePlaced()
    {
        StartCoroutine(Flush());

        // The rotation shake runs for 2 s with strength 40, vibrato 8 and randomness 0.
        powerUpBar.DOShakeRotation(2f, 40, 8, 0);

        Sequence mySequence = DOTween.Sequence();
        // The white image scales to 1.2 over 1 s and then to 0 over 1 s, so it is already at 0
        // when Flush hides it at 2.5 s. The next call starts tweening from that 0 scale.
        mySequence.Append(whiteImage.transform.DOScale(1.2f, 1));
        mySequence.Append(whiteImage.transform.DOScale(0, 1));
    }

    IEnumerator Flush()
    {
        whiteImage.SetActive(true);
        effectImage.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        whiteImage.SetActive(false);
        effectImage.SetActive(false);
    }

}
