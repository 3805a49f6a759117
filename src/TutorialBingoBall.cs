/*
 * Moves the ball right at 1 world unit per second unless the tutorial is paused.
 */
using UnityEngine;

public class TutorialBingoBall : MonoBehaviour
{

    void Update()
    {
        if (!TutorialManager.paused)
            transform.position += new Vector3(1, 0, 0) * Time.deltaTime;
    }
}
