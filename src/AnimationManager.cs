/*
 * Plays a list of ButtonAnimation entries each time this component is enabled, either chained in
 * one DOTween sequence or all started together, and can then switch on another AnimationManager.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using DG.Tweening;

public class AnimationManager : MonoBehaviour
{
    [Header("How to Perform")] public AnimationType animType;
    public float durationAdjustment;
    public bool doCall;
    public GameObject callBackObject;
    public ButtonAnimation[] objectsToAnimate;

    public void OnEnable()
    {
        switch (animType)
        {
            case AnimationType.OneByOne:
                // Each returned tween is appended, so it starts only when the previous one ends;
                // the final callback then runs MyCallBackFunction.
                Sequence sq = DOTween.Sequence();


                for (int i = 0; i < objectsToAnimate.Length; i++)
                {
                    sq.Append(objectsToAnimate[i].Animate(durationAdjustment));
                }

                sq.AppendCallback(MyCallBackFunction);

                break;
            case AnimationType.AtOnce:
                // Tweens start together and their return values are discarded, so no callback
                // follows this mode.
                for (int i = 0; i < objectsToAnimate.Length; i++)
                {
                    objectsToAnimate[i].Animate(durationAdjustment);
                }

                break;
            default:
                break;
        }
    }

    public void MyCallBackFunction()
    {
        if (doCall == true)
        {
            // Enabling the other manager fires its OnEnable, which chains the next animation
            // group.
            callBackObject.GetComponent<AnimationManager>().enabled = true;
        }
    }

    public enum AnimationType
    {
        OneByOne,
        AtOnce
    }
}
