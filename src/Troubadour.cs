/*
 * A supporter with three HP. Each Monster-layer contact costs one HP, knocks the monster up, sends
 * a HealEffect copy tweening from here to (-2.5, 1.5) and restores DestroyZone defence through
 * Heal. At zero HP it spawns the death effect and destroys itself.
 */
using UnityEngine;

public class Troubadour : MonoBehaviour {

	public int HP = 3;
	
	public GameObject SuppoterDeathEffect;
	public GameObject HealEffect;
	// Update is called once per frame
	void Update () {
		if(HP <= 0)
		{
			GameObject copy = Instantiate(SuppoterDeathEffect) as GameObject;
			copy.transform.position = gameObject.transform.position;
			Destroy(gameObject);
			
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		int layer = other.gameObject.layer;
		if(layer == LayerMask.NameToLayer("Monster"))
		{
			
			HP--;
			other.rigidbody2D.AddForce(new Vector2(0, 50f), ForceMode2D.Impulse);
			GameObject copy = Instantiate(HealEffect) as GameObject;
			copy.GetComponent<TweenPosition>().enabled = true;
			copy.GetComponent<TweenPosition>().from = gameObject.transform.position;
			copy.GetComponent<TweenPosition>().to = new Vector3(-2.5f, 1.5f, 0);
			
			
			Heal ();
		}
	}
	
	/// <summary>
	/// Uses the same rule as CastingStyle.Heal: below half the maximum, half the maximum is added;
	/// otherwise defence refills completely.
	/// </summary>
	void Heal ()
	{
		if(DestroyZone.instance.cur_defencePoint < DestroyZone.instance._defencePoint * 0.5f)
		{
			DestroyZone.instance.cur_defencePoint += DestroyZone.instance._defencePoint * 0.5f;
		}
		else 
		{
			DestroyZone.instance.cur_defencePoint = DestroyZone.instance._defencePoint;
		}
	}
}
