/*
 * Moves left three units per second and is destroyed once x reaches -4.
 */
using UnityEngine;

public class Racoon_L : MonoBehaviour {
	
	void Update()
	{
		transform.position += new Vector3(-3f,0,0) * Time.deltaTime;
		if (transform.position.x <= -4)
		{
			Destroy(gameObject);
		}
		
	}
}
