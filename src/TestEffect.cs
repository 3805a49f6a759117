/*
 * Punches a text field's scale once every second, starting after one second.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TestEffect : MonoBehaviour
{
    public GameObject first;
    public GameObject last;
    public Text textField;

    void Start()
    {
        InvokeRepeating("DoPunchNow", 1, 1);
    } 

    private void DoPunchNow()
    {
        // The 0.9 s punch (vibrato 5, elasticity 0.4) ends before the next one-second call.
        textField.transform.DOPunchScale(new Vector3(0.04f,0.04f), 0.9f, 5, 0.4f);
    }
}
