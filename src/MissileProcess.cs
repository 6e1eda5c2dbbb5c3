using UnityEngine;

/// <summary>
/// The supporter HP of Card_014: each copy it places costs one, and at 0 the supporter is removed.
/// </summary>
public class MissileProcess : MonoBehaviour {

	public int suppoterHP = 3;

	void Update () {
		if(suppoterHP <= 0)
		{
			Destroy(gameObject);
		}
	}
}
