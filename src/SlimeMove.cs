/*
 * Spawns a copy of the slime prefab at this object's current position each time SlimeFoot is
 * called.
 */
using UnityEngine;

public class SlimeMove : MonoBehaviour {

	// 포션 이팩트
	public GameObject slime;

	public void SlimeFoot () {
		GameObject cloneSlime = Instantiate (slime) as GameObject;
		cloneSlime.transform.position = gameObject.transform.position;
	}

}
