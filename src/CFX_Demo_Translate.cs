/*
 * Gives the object a random start orientation, masked per axis by rotation, then moves it along
 * its local axis at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public bool gravity;

    private Vector3 dir;
    public float speed = 30;
    public Vector3 rotation = Vector3.forward;
    public Vector3 axis = Vector3.forward;

    private void Start()
    {
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
        // Axes where rotation is zero get no random angle.
        dir.Scale(rotation);

        transform.localEulerAngles = dir;
    }

    private void Update()
    {
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
