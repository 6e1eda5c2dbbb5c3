/*
 * Each object carrying this destroys itself 0.3 seconds after Start through a short coroutine.
 */
using UnityEngine;
using System.Collections;

public class Chapter4_Shot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		StartCoroutine(Destroy_shot());
	}
	
	IEnumerator Destroy_shot()
	{
		yield return new WaitForSeconds(0.3f);
		Destroy(gameObject);
	}
}
