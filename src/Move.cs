/*
 * Logs a message each time another 2D collider enters this object's trigger.
 */
using UnityEngine;

public class Move: MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) {
		
		Debug.Log ("OnTriggerEnter2D");
		
		
	}

}
