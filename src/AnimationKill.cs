/*
 * Destroys its own GameObject whenever something calls Stop.
 */
using UnityEngine;

public class AnimationKill : MonoBehaviour {

	public void Stop()
	{
		Destroy(gameObject);
	}
}
