using UnityEngine;
using UnityEngine.UI;

public class CollectionDemo : MonoBehaviour
{
    Button colDemo;
    public GameObject demoCol;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// This class only activates the panel; nothing here deactivates it.
    /// </summary>
    public void DoTest()
    {
        demoCol.SetActive(true);
    }
}
