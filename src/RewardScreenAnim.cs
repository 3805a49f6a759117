/*
 * Pops the direct children of target one per second with a scale tween and a sound. The children
 * are queued in hierarchy order in Start, and the repeating DoAnim call takes them off the queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using com.ootii.Messages;
using WelvaRo;

public class RewardScreenAnim : MonoBehaviour {

    public float timee;
    public Transform target;
    public Queue<Transform> objects;
    public AudioClip clip;


    public void OnEnable()
    {
        // The first call comes 1 s after enabling, so Start has already filled the queue by then.
        // Each enable schedules another repeating call.
        InvokeRepeating("DoAnim", 1, 1);

    }

    void Start()
    {
        objects = new Queue<Transform>();

        foreach (Transform child in target)
            objects.Enqueue(child);

    }

  

    public void DoAnim()
    {
        // Once the queue is empty, calls do nothing; it is only filled in Start, so re-enabling
        // does not replay the children.
        if (objects.Count > 0)
            Sequence(objects.Dequeue());
        
    }

    public void Sequence(Transform target)
    {
        // Starts the child at double size with z set to 0. For example, with timee = 0.5 it
        // shrinks to 1.8 over about 0.45 s, then to 1 over 0.5 s.
        target.localScale = new Vector3(2, 2, 0);
        SoundManager.Instance.PlayAudioSfx(clip);
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(target.DOScale(1.8f, timee / 1.1f));
        mySequence.Append(target.DOScale(1f, timee));
    }

}
