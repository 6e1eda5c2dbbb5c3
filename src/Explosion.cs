/*
 * Removes the game object it is attached to when its public Destroy method is called.
 */
using UnityEngine;

public class Explosion : MonoBehaviour 
{
	public void Destroy()
	{
		Destroy(gameObject);
	}
}
