/*
 * On spawn, sets the missile moving straight down at 5 units per second.
 */
using UnityEngine;

public class Missile : MonoBehaviour 
{
	void Start()
	{
		rigidbody2D.velocity = new Vector2(0, -5);
	}
}
