/*
 * Lowers the Image's alpha by a fixed amount each frame once SetInfo is called, and disables
 * itself when the image is nearly transparent.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FadeOut : MonoBehaviour
{
    bool isOk;
    Image image;

    void Start()
    {
        image = GetComponent<Image>();
    }

    void Update()
    {
        // 0.03 per frame takes about 31 frames to go from 1 down below 0.07.
        if (isOk)
            image.color -= new Color(0, 0, 0, 0.03f);

        if (image.color.a < 0.07f)
            this.enabled = false;
    }

    public void SetInfo()
    {
        isOk = true;
    }
}
