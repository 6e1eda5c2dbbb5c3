using UnityEngine;

/// <summary>
/// While paused, the wall is kept fixed at (0, -4.2).
/// </summary>
public class Wall : MonoBehaviour {

	// Update is called once per frame
	void Update() 
	{   if  (Time.timeScale == 0)     { gameObject.transform.position = new Vector3 (0,-4.2f , 0); }
	}
}
