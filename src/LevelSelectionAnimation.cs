/*
 * Runs a repeating coroutine chain of random waits while the object is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectionAnimation : MonoBehaviour
{

    public GameObject playButtonLocker;

    void Start()
    {
        // The int overload of Random.Range excludes its maximum, so the first wait is 1, 2 or 3
        // seconds.
        StartCoroutine(PlayWithDelay(Random.Range(1,4)));
    }


    IEnumerator PlayWithDelay(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        
        yield return new WaitForSeconds(1);

        // Each run starts the next one, with a wait of 1 or 2 seconds plus the fixed 1 s.
        StartCoroutine(PlayWithDelay(Random.Range(1, 3)));

    }

}
