/*
 * Loads the scene named "Ui 1" in place of the current scene when Entering is called.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {
	public void Entering()
	{
		Application.LoadLevel("Ui 1");
	}
}
