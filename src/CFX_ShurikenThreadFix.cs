using UnityEngine;
using System.Collections;

// Removes exception errors in threaded shuriken particle systems:
// Attach this script onto a particle system and allow it to run at least one loop.
// Remove the script - it's not needed anymore.

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;

    void OnEnable()
    {
        systems = GetComponentsInChildren<ParticleSystem>();

        foreach (ParticleSystem system in systems)
        {
            // Emission stays off for one frame, then WaitFrame turns it back on.
            system.enableEmission = false;
        }

        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
        // Yielding null resumes next frame, after OnEnable returns, then restarts all children.
        yield return null;

        foreach (ParticleSystem system in systems)
        {
            system.enableEmission = true;
            system.Play(true);
        }
    }

}
