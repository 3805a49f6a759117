using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Eases the local scale toward a target set by SetInfo and disables itself when close enough.
/// </summary>
public class ZoomIn : MonoBehaviour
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
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(scale, scale, 0), Time.deltaTime * duration);

        if (Vector3.Distance(new Vector3(scale, scale, 0), transform.localScale) < 0.001f)
            this.enabled = false;
    }

    public void SetInfo(float scale)
    {
        this.scale = scale;
        isOk = true;
    }
}
