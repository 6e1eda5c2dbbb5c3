/*
 * Sets PlayerState._isDealer while it lives. Each Monster-layer trigger contact costs one HP, and
 * at zero it spawns the death effect, clears the flag and destroys itself.
 */
using UnityEngine;

public class Dealer : MonoBehaviour {

	public int HP = 1;
	
	public GameObject SuppoterDeathEffect;	
	
	// Use this for initialization
	void Start () {
		PlayerState.instance._isDealer = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(HP <= 0)
		{
			GameObject copy = Instantiate(SuppoterDeathEffect) as GameObject;
			copy.transform.position = gameObject.transform.position;
			PlayerState.instance._isDealer = false;
			Destroy(gameObject);
			
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		int layer = other.gameObject.layer;
		if(layer == LayerMask.NameToLayer("Monster"))
		{
			
			HP--;
		}
	}	
}
