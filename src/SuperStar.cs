using UnityEngine;

/// <summary>
/// This sets PlayerState's SuperStar flag on spawn.
/// </summary>
public class SuperStar : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		PlayerState.instance._isSuperStar = true;
	}
}
