/*
 * When an object on the Monster layer enters this 2D trigger, and its Enemymanager does not move
 * in the ZIG style, it is pushed with an impulse along its offset from this object, with the y
 * part flipped and the result scaled by 20.
 */
using UnityEngine;


public class Reflection : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)    
	{
		int layer = other.gameObject.layer;
		
		if(layer == LayerMask.NameToLayer("Monster"))
		{
			if(other.gameObject.GetComponent<Enemymanager> ().moveStyle == MOVESTYLE.ZIG)
			{
				return;
			}
			float random = Random.Range(20, 21);
			
			Vector2 playerNomal ;
			playerNomal = other.gameObject.transform.position - gameObject.transform.position;
			
			other.rigidbody2D.AddForce(new Vector2(playerNomal.x, -playerNomal.y) * 20f, ForceMode2D.Impulse);
		}
	}
}
