/*
 * Holds one Inspector-configured tween setup for a Transform. Animate first forces the object into
 * a start pose chosen by StateName, then uses DOTween to bring it back to its resting scale or
 * position. Punch variants grow or slide into place and then shake. Move variants only slide back
 * from an offset. Rotation variants loop forever. The caller's globalduration lengthens the main
 * or punch phase.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class ButtonAnimation
{
    [Header("GLOBAL SETTING")]
    public Transform objectToAnim;

    public float duration;

    //movement setting
    [Header("MOVEMENT SETTING ONLY")] public float displacement;

    public Vector3 displacementVector;

    //circular rotation
    [Header("ROTATION SETTING ONLY")] public float rotationVal;

    public int virbration;
    /// <summary>
    /// Holds the sequence built by the most recent sequence-based case, and this is what Animate
    /// returns.
    /// </summary>
    private Sequence sq;

    [Header("Select Your Animation")] public states StateName;

    public Tween Animate(float globalduration)
    {

        switch (StateName)
        {
            case states.CentrePunch:
                //Reset All Values
                objectToAnim.localScale = new Vector3(0.0f, 0, 0);
                sq = DOTween.Sequence();
                sq.Append(objectToAnim.DOScale(Vector3.one, duration));
                sq.Append(objectToAnim.DOPunchScale(new Vector3(0.25f, 0.25f, 1f), duration + 0.1f + globalduration, 3, 0.5f));
                break;
            case states.VerticalPunch:
                //Reset All Values
                objectToAnim.localScale = new Vector3(1, 0, 0);
                sq = DOTween.Sequence();
                // The grow phase here uses a fixed 0.25 s rather than duration; only the punch
                // length depends on the settings.
                sq.Append(objectToAnim.DOScaleY(1, 0.25f));
                sq.Append(objectToAnim.DOPunchScale(new Vector3(0, 0.25f, 1f), duration + 0.1f + globalduration, 3, 0.5f));
                break;
            case states.HorizontalPunch:
                //Reset All Values
                objectToAnim.localScale = new Vector3(0, 1, 0);
                sq = DOTween.Sequence();
                sq.Append(objectToAnim.DOScaleX(1, 0.25f));
                sq.Append(objectToAnim.DOPunchScale(new Vector3(0.25f, 0, 1f), duration + 0.1f + globalduration, 3, 0.5f));
                break;
            case states.MoveXPunch:
                //Reset All Values
                var xos = objectToAnim.localPosition.x;
                objectToAnim.localPosition -= new Vector3(displacement, 0.0f, 0);
                sq = DOTween.Sequence();
                sq.Append(objectToAnim.DOLocalMoveX(xos, duration));
                sq.Append(objectToAnim.DOPunchPosition(new Vector3(25, 0.0f, 1f), duration + 0.1f + globalduration, 3, 0.5f));
                break;
            case states.MoveYPunch:
                //Reset All Values
                var yos = objectToAnim.localPosition.y;
                objectToAnim.localPosition -= new Vector3(0.0f, displacement, 0);
                sq = DOTween.Sequence();
                sq.Append(objectToAnim.DOLocalMoveY(yos, duration));
                sq.Append(objectToAnim.DOPunchPosition(new Vector3(0.0f, 25, 1f), duration + 0.1f + globalduration, 3, 0.5f));
                break;
            case states.HorizontalMove:
                // No sequence is built; one tween of length duration + globalduration slides the
                // object back to its saved x.
                var xost = objectToAnim.localPosition.x;
                objectToAnim.localPosition -= new Vector3(displacement, 0.0f, 0);
                objectToAnim.DOLocalMoveX(xost, duration + globalduration);
                break;
            case states.VerticalMove:
                var yost = objectToAnim.localPosition.y;
                objectToAnim.localPosition -= new Vector3(0.0f, displacement, 0);
                objectToAnim.DOLocalMoveY(yost, duration + globalduration);
                break;
            case states.CirularPunch:
                sq = DOTween.Sequence();
                // Punches around z by rotationVal degrees with virbration shakes, then waits 1 s;
                // SetLoops(-1) repeats this indefinitely.
                sq.Append(objectToAnim.DOPunchRotation(new Vector3(0, 0,  rotationVal ), duration + globalduration, virbration, 0.5f));
                sq.AppendInterval(1);
                sq.SetLoops(-1);
                break;
            case states.Rotate360:
                sq = DOTween.Sequence();
                // FastBeyond360 makes the 360-degree target a full turn instead of no motion, and
                // Incremental loops add another 360 each cycle.
                sq.Append(objectToAnim.DOLocalRotate(new Vector3(0,0,360), duration, RotateMode.FastBeyond360));
                sq.SetLoops(-1,LoopType.Incremental);
                break;
            case states.Move:
                var dxost = objectToAnim.localPosition;
                // displacementVector is an absolute local start position, not an offset; the
                // object tweens back to the position saved just before.
                objectToAnim.localPosition = displacementVector;
                objectToAnim.DOLocalMove(dxost, duration + globalduration);
                break;
            case states.none:
                Debug.Log("test");
                break;
            default:
                break;
        }

        return sq;
    }

    public enum states
    {
        CentrePunch,
        VerticalPunch,
        HorizontalPunch,
        MoveXPunch,
        MoveYPunch,
        HorizontalMove,
        VerticalMove,
        Move,
        CirularPunch,
          Rotate360,
        none
    }
}
