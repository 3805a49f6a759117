/*
 * Builds a temporary image on the scene's Canvas and plays a timed fly-to effect with it.
 * MovementEffect makes the copy at the start object's position and starts a coroutine. The
 * coroutine adds FadeIn, ZoomIn, Movement, ZoomOut and FadeOut components one by one at fixed
 * delays, then destroys the copy. Each added component drives itself in its own Update after its
 * SetInfo call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CollectionEffect : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static CollectionEffect instance;

    void Awake()
    {
        //If I am the first instance, make me the Singleton
        if (instance == null)
            instance = this;

    }

    public void MovementEffect(GameObject startGo, GameObject lastGo)
    {
        GameObject go = CreateCopy();
        // Needs an active object named "Canvas" in the scene. Scale is reset after reparenting,
        // and the world position is set last so the copy sits over startGo.
        go.transform.SetParent(GameObject.Find("Canvas").transform);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.position = startGo.transform.position;

        StartCoroutine(ZoomObject(go, startGo, lastGo));
    }

    private IEnumerator ZoomObject(GameObject go ,GameObject startGo, GameObject lastGo)
    {
        // Delays add up: fade in at 0.1 s, zoom to 3 at 0.3 s, move at 0.5 s, zoom back to 1 at
        // 0.7 s, fade out at 1.0 s, destroy at 1.7 s.
        yield return new WaitForSeconds(0.1f);
        go.AddComponent<FadeIn>().SetInfo();
        yield return new WaitForSeconds(0.2f);
        go.AddComponent<ZoomIn>().SetInfo(3);
        yield return new WaitForSeconds(0.2f);
        go.AddComponent<Movement>().SetInfo(startGo, lastGo);
        yield return new WaitForSeconds(0.2f);
        go.AddComponent<ZoomOut>().SetInfo(1);
        yield return new WaitForSeconds(0.3f);
        go.AddComponent<FadeOut>().SetInfo();
        yield return new WaitForSeconds(0.7f);
        Destroy(go);
        yield return new WaitForSeconds(0.5f);
    }

    private GameObject CreateCopy()
    {
        GameObject go = new GameObject("NewGo");
        // The new Image has no sprite; preserveAspect only matters once one is assigned.
        Image ii = go.AddComponent<Image>();
        ii.preserveAspect = true;
        return go;
    }
}
