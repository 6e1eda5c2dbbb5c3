/*
 * Hides the start button in Start until ShowButton activates it and fades its color to opaque
 * white over one second; GameStart loads the Game scene.
 */
using UnityEngine;

public class UITitleEvent : MonoBehaviour {

	public GameObject button;

	public void GameStart (){
		Application.LoadLevel ("Game");
		print ("GameStart !!!");
	}

	void ShowButton () {
		button.SetActive (true);
		TweenColor.Begin(button, 1f, new Color(1f, 1f, 1f, 1f));
	}

	// Use this for initialization
	void Start () {

		button.SetActive (false);
	}

}
