using UnityEngine;

public class Chapter1_Shot_Endless : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Removes the shot once it leaves the band of local y values from -5 to 5.
		if(gameObject.transform.localPosition.y <= -5.0f || gameObject.transform.localPosition.y >= 5.0f
		   || gameObject.transform.localPosition.y <= -5.5f || gameObject.transform.localPosition.y >= 5.5f)
		{
			Destroy (gameObject);
		}
		
	}
}
