/*
 * Eases the local scale toward a uniform target set by SetInfo, using the same per-frame lerp rate
 * as ZoomIn.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ZoomOut : MonoBehaviour
{
    bool isOk;
    public float duration;
    public float scale;

    void Awake()
    {
        isOk = false;
        // Serves as a rate, not a time: each frame closes deltaTime×5 of the remaining gap, about
        // 8% at 60 fps.
        duration = 5;

    }

    void Update()
    {
        if (isOk)
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(scale, scale, scale), Time.deltaTime * duration);

        if (Vector3.Distance(new Vector3(scale, scale, 0), transform.localScale) < 0.001f)
            this.enabled = false;
    }

    public void SetInfo(float scale)
    {
        this.scale = scale;
        isOk = true;
    }
}
