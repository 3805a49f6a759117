/*
 * Applies the inspector's sorting layer name and order to this object's Renderer once at Start, in
 * edit mode as well as play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetRendererLayer : MonoBehaviour
{
    public string layerName;
    public int layerOrder;
    void Start()
    {
        // Needs a Renderer on the same object. Values changed in the inspector after Start are not
        // reapplied until Start runs again.
        transform.GetComponent<Renderer>().sortingLayerName = layerName;
        transform.GetComponent<Renderer>().sortingOrder = layerOrder;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
