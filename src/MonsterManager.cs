/*
 * Spawns one of two monster prefabs at a random column at height 3.5, then waits 2 to 5 seconds
 * and starts itself again.
 */
using UnityEngine;
using System.Collections;

public class MonsterManager : MonoBehaviour {

	public GameObject monster_RH;
	public GameObject monster_GH;

	private int monsterCount;
	private float startX = -2;

	// Use this for initialization
	void Start () {

		StartCoroutine(Factory());

	}

	IEnumerator Factory()
	{
		int mon = Random.Range(0, 2);
		// Integer Random.Range excludes the maximum, so mon is 0 or 1 and pos is one of -2, -1, 0,
		// 1 or 2.
		int pos = Random.Range(-2, 3);
		startX = pos;
		float ran = Random.Range (2f, 5f);
	

		if (mon == 0) {
			GameObject obj = Instantiate (monster_RH) as GameObject;
			obj.transform.position = new Vector2(startX, 3.5f);
		}
		if (mon == 1) {
			GameObject obj = Instantiate (monster_GH) as GameObject;
			obj.transform.position = new Vector2(startX, 3.5f);
		}

		monsterCount += 1;
		yield return new WaitForSeconds (ran);
		StartCoroutine (Factory ());
	}
}
