/*
 * Spawns a floating score label. Start creates the text prefab under the first object tagged
 * canvasMain and shows scoretoShow in it. It also schedules both the label and this object to be
 * destroyed after destroyTime seconds. Until then, Update moves both upward at speedY units per
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreTextEffect : MonoBehaviour 
{
	public int scoretoShow = 4;
	public GameObject txtPreFab;
	
	private Text txtLable;

	public float speedY = 0.05f;
	public float destroyTime = 0.05f;
	public Vector3 txtBxSpawnPosition;
	
	void Start () 
	{

  
		GameObject  objit = Instantiate (txtPreFab) as GameObject;



		GameObject[] gos = GameObject.FindGameObjectsWithTag("canvasMain");

		// At least one object must be tagged canvasMain, or indexing the empty array throws.
		objit.transform.parent =  gos[0].transform;
		objit.transform.position = txtBxSpawnPosition;

		    txtLable = objit.GetComponent<Text>();
            txtLable.text = scoretoShow.ToString();
           

			RectTransform rt = objit.GetComponent<RectTransform>();

			// Setting transform.parent keeps the world scale, so the local scale is reset to 1.
			rt.transform.localScale = new Vector3(1f,1f,1f);


			  
			  
			Destroy(txtLable.gameObject, destroyTime);
			Destroy(this.gameObject, destroyTime);


		
	}
	
    void Update()
    {
		float curY = this.transform.position.y;
		// The movement is independent of frame rate. With speedY at 0.05 over a 0.05 s lifetime,
		// the rise is 0.0025 units. z is forced to 0.
		curY = curY + (speedY*Time.deltaTime);
		Vector3 mpos1 = new Vector3(this.transform.position.x, curY , 0); 
		this.transform.position = mpos1;
		
		// Unity's object test becomes false once the label is destroyed.
		if(txtLable)
		{
			float curY2 = txtLable.transform.position.y;
			curY2 = curY2 + (speedY*Time.deltaTime);
			Vector3 mpos12 = new Vector3(txtLable.transform.position.x, curY2 , 0); 
			txtLable.transform.position = mpos12;
		}

    }
}
