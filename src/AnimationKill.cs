using UnityEngine;

/// <summary>
/// Stop destroys the whole object, for example when an animation finishes.
/// </summary>
public class AnimationKill : MonoBehaviour {

	public AnimationKill ()
	{
	}

	public void Stop()
	{
		Destroy(gameObject);
	}
}
