using UnityEngine;

/// <summary>
/// Fires straight down at 5 units per second from the moment it spawns.
/// </summary>
public class BlackMissile : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.rigidbody2D.velocity = new Vector2(0, -5);
	}
}
