/*
 * A blocker that knocks each Monster-layer object touching it upward and loses one HP per contact.
 * At zero HP it spawns its death effect and destroys itself.
 */
using UnityEngine;

public class DefenseStyle : MonoBehaviour {
	
	public GameObject SuppoterDeathEffect;
	public int HP = 1;

	void OnTriggerEnter2D(Collider2D other)
	{
		int layer = other.gameObject.layer;
		if(layer == LayerMask.NameToLayer("Monster"))
		{

			other.rigidbody2D.AddForce(new Vector2(0, 30f), ForceMode2D.Impulse);
			HP--;
			
		}
	}

	void Update () {
		if(HP <= 0)
		{
			GameObject copy = Instantiate(SuppoterDeathEffect) as GameObject;
			copy.transform.position = gameObject.transform.position;
			Destroy(gameObject);
			
		}
	}
}
