/*
 * Lets callers either destroy this GameObject or only deactivate it.
 */
using UnityEngine;

public class DestoryGameobject : MonoBehaviour {

	public void Destory()
	{
		Destroy(gameObject);
	}

	public void DontPlay()
	{
		gameObject.SetActive(false);
	}
}
