using UnityEngine;

public class Chapter1_Shot : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Bullets are removed once local y reaches -5 or 5, so shots that leave the screen do not
		// pile up.
		if(gameObject.transform.localPosition.y <= -5.0f || gameObject.transform.localPosition.y >= 5.0f || gameObject.transform.localPosition.y <= -5.5f ||  gameObject.transform.localPosition.y >= 5.5f)
		{
			Destroy(gameObject);
		}
	}
}
