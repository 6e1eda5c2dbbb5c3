/*
 * Flies a projectile upward and removes it above y 5. When a projectile whose name contains Sniper
 * hits a Monster, it may kill that enemy outright and spawn an effect.
 */
using UnityEngine;

public class ArrowMove : MonoBehaviour {
	public GameObject sniperEffect;
	public GameObject gold;

	void Start () {
		rigidbody2D.velocity = new Vector2 (0, 8f);
	}

	void Update () {
		if (gameObject.transform.position.y >= 5) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D other) {	
		// Integer Random.Range excludes the upper bound, so rand is 0 or 1, giving a one-in-two
		// chance.
		int rand = Random.Range (0, 2);
		int layer = other.gameObject.layer;
		if (layer == LayerMask.NameToLayer ("Monster") && gameObject.name.Contains ("Sniper") && rand == 0) {
			GameObject si = Instantiate (sniperEffect) as GameObject;
			si.transform.position = other.gameObject.transform.position;
			other.gameObject.GetComponent<Enemymanager> ().hp = 0;
		} 
	}
}
