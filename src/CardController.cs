using UnityEngine;

/// <summary>
/// Attaches no behaviour.
/// </summary>
public class CardController : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
