/*
 * After enabling, checks the attached ParticleSystem every 0.5 s. Once neither it nor its children
 * are alive, it destroys the GameObject, or only deactivates it when OnlyDeactivate is set.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (GetComponent<ParticleSystem>().IsAlive(true) == false)
            {
                if (OnlyDeactivate == false)
                {
                    GameObject.Destroy(gameObject);
                }
                else
                    gameObject.SetActive(false);
                // Ends the coroutine so the check runs only until the first teardown.
                break;
            }

        }
    }

}
