/*
 * Loops the object back and forth 60 local units along x with a DOTween sequence, restarting the
 * loop each time the object is enabled.
 */
using UnityEngine;
using DG.Tweening;

public class IndicatorManger : MonoBehaviour
{
    [HideInInspector]
    public Vector3 startPos;
    Sequence indicatorSeq;
    Sequence sq;

    void Awake()
    {
        // Captured once, so every re-enable oscillates around the original x position rather than
        // wherever the object was left.
        startPos = transform.localPosition;
    }

    void OnEnable()
    {
        IndicatorSeq();
    }


    void IndicatorSeq()
    {
        float startXpos = startPos.x;
        float endXpos = startXpos + 60; 
        print(startXpos + " " + endXpos);
        sq = DOTween.Sequence();

        // Moves 1 s out to x+60 and 1 s back; SetLoops(-1) repeats this without end.
        sq.Append(transform.DOLocalMoveX(endXpos, 1));
        sq.Append(transform.DOLocalMoveX(startXpos, 1));

        sq.SetLoops(-1);
    }



    // Update is called once per frame
    void Update()
    {
        
    }
}
