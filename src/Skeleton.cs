using UnityEngine;

/// <summary>
/// This object is removed after going above y = 5 or when HP reaches 0.
/// </summary>
public class Skeleton : MonoBehaviour {

	public int HP = 3;
	
	// Update is called once per frame
	void Update () {
		
		if(gameObject.transform.position.y >= 5)
		{
			Destroy(gameObject);
		}
		
		if(HP <= 0)
		{
			Destroy(gameObject);
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		int layer = other.gameObject.layer;
		
		// Each monster contact costs one HP.
		if(layer == LayerMask.NameToLayer("Monster"))
		{
			HP--;
		}
		
	}
}
