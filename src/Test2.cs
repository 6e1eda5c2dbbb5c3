using UnityEngine;

public class Test2 : MonoBehaviour {
	public GameObject Data;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spawns one copy of Data per frame while any touch is down, at the first touch's screen
		// position.
		if(Input.touchCount > 0){
        	Debug.Log(Input.touchCount);
            GameObject newTile = Instantiate(Data) as GameObject;
            newTile.transform.position = Input.GetTouch(0).position;
        }
	}
}
