/*
 * Takes three hits from Monster-layer objects entering its 3D trigger, knocking each one upward,
 * then destroys itself.
 */
using UnityEngine;

public class Box : MonoBehaviour {

	private int HP = 3;
	
	void OnTriggerEnter(Collider other)
	{
		int layer = other.gameObject.layer;
		
		if(layer == LayerMask.NameToLayer("Monster"))
		{
			HP--;
			other.rigidbody2D.AddForce(new Vector2(0, 50f), ForceMode2D.Impulse);
			
			if(HP <= 0)
			{
				Destroy(gameObject);
			}
		}
	}
}
