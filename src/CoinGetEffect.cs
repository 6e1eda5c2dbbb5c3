/*
 * Keeps an effect pinned to the Player_BS object every frame, and exposes a method that destroys
 * it.
 */
using UnityEngine;

public class CoinGetEffect : MonoBehaviour {
	public GameObject player;
	
	public void Destory () {
		Destroy (gameObject);
	}
	
	void Awake () {

		player = GameObject.Find("Player_BS");
		
	}
	
	void Update () {
		if (player != null)
			gameObject.transform.position = player.transform.position;
	}
}
