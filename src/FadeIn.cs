/*
 * Raises the Image's alpha by a fixed amount each frame once SetInfo is called, and disables
 * itself when the image is nearly opaque.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FadeIn : MonoBehaviour
{
    bool isOk;
    Image image;

    void Start()
    {
        image = GetComponent<Image>();
    }

    void Update()
    {
        // Frame-based, not time-based: 0.06 per frame takes about 17 frames to go from 0 to 1.
        if (isOk)
            image.color += new Color(0, 0, 0, 0.06f);

        if (image.color.a > 0.98f)
            this.enabled = false;
    }

    public void SetInfo()
    {
        isOk = true;
    }
}
