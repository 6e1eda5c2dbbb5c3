/*
 * Starts asynchronous scene loads from chapter buttons, filling a loading bar with the load
 * progress each frame until the scene is done.
 */
using UnityEngine;
using System;
using System.Collections;

public class ChapterButton : MonoBehaviour {

	public void StageButton () {
		// Only the second character of the object name is parsed, as one digit. A button named
		// "s3" in chapter 2 loads "Stage2_3".
		int stage_number = Convert.ToInt32(gameObject.name[1].ToString());
		string stage = "Stage" + MainUIButton.instance.chapterNumber + "_" + stage_number;
		StartCoroutine(DisplayLoadingScreen(stage));
		
	}
	
	public void Tutorial_StageButton () {
		
		StartCoroutine(DisplayLoadingScreen("Tutor1_1"));
		
	}
	
	
	public static IEnumerator DisplayLoadingScreen( string level ) {
		UISprite loadingBar = GameObject.Find("LoadingScene").transform.FindChild("Loading").transform.FindChild("Bar").GetComponent<UISprite>();
		loadingBar.transform.parent.gameObject.SetActive(true);
		AsyncOperation async = Application.LoadLevelAsync(level);
		while(!async.isDone)
		{
			loadingBar.fillAmount = async.progress;
			yield return null;
		}
	}
}
