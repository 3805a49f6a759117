/*
 * Pulls the object toward lastGo's position each frame with an eased lerp fraction, once SetInfo
 * supplies the target. It disables itself when the object is within 0.1 units.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Movement : MonoBehaviour
{
    GameObject startGo;
    GameObject lastGo;
    float lerpTime = 1f;
    bool isOk;
    float speed;
    float currentLerpTime, t;
    void Awake()
    {
        isOk = false;
        speed = 2;
        currentLerpTime = 0;
    }

    void Update()
    {
        // Clamping keeps t at most 1, so the fraction stops growing after lerpTime seconds.
        currentLerpTime += Time.deltaTime;
        if (currentLerpTime > lerpTime)
        {
            currentLerpTime = lerpTime;
        }
        t = currentLerpTime / lerpTime;
        // This maps t from 0..1 onto sin(0..0.3π), which is 0..about 0.81. For example, at 0.5 s t
        // is sin(0.15π), about 0.45, so the object covers about 45% of the remaining gap that
        // frame.
        t = Mathf.Sin(t * Mathf.PI * 0.3f);

        if (isOk)
            transform.position = Vector3.Lerp(transform.position, lastGo.transform.position, t);

        // Reads lastGo every frame even while isOk is false, so SetInfo must run before the first
        // Update. CollectionEffect calls it right after AddComponent.
        if(Vector3.Distance(lastGo.transform.position, transform.position) < 0.1f)
        {
            this.enabled = false;
        }    
    }

    public void SetInfo(GameObject startGo, GameObject lastGo)
    {   
        this.startGo = startGo;
        this.lastGo = lastGo;
        currentLerpTime = 0;
        isOk = true;
    }
}
