/*
 * Moves this object toward an Absorption-layer trigger by starting its position tween; touching a
 * Suppoter-layer trigger adds one gold to PlayerState and destroys the object.
 */
using UnityEngine;

public class Absorption : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		int layer = other.gameObject.layer;

		if(layer == LayerMask.NameToLayer("Absorption"))
		{
			gameObject.GetComponent<TweenPosition>().enabled = true;
			gameObject.GetComponent<TweenPosition>().from = gameObject.transform.position;
			gameObject.GetComponent<TweenPosition>().to = other.gameObject.transform.position;
		}

		if(layer == LayerMask.NameToLayer("Suppoter"))
		{
			PlayerState.instance.goldCount++;
			Destroy(gameObject);
		}
	}
}
