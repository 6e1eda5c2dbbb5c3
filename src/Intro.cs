/*
 * Runs the intro scenes. Awake starts the Soomla store and seeds the sound settings, Start skips
 * from Intro 0 to Intro 1 once a name has been saved, and Entering stores the typed name before
 * loading Ui 1. Every scene change here goes through DisplayLoadingScreen, which shows a progress
 * bar while the level loads asynchronously.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;

public class Intro : MonoBehaviour {
	
	public UILabel userName;
	public GameObject rootCamera;

	void Awake() {
		Soomla.Store.SoomlaStore.Initialize(new GameStoreAssets());
		// The first launch, with no stored setting, turns both sounds on; a stored 0 (switched off
		// in the lobby) is kept.
		if(!PlayerPrefs.HasKey("BGM") || !PlayerPrefs.HasKey("SE"))
		{
			PlayerPrefs.SetInt("BGM",1);
			PlayerPrefs.SetInt("SE",1);
		}
	}

	// Use this for initialization
	void Start () {
	    // A missing SetName key reads as 0, so a first launch stays on the name-entry scene.
	    if(PlayerPrefs.GetInt("SetName") == 1 && Application.loadedLevelName == "Intro 0") {
			Debug.Log(PlayerPrefs.GetInt("SetName"));
			Application.LoadLevel("Intro 1");
		}	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Entering()
	{
		if(Application.loadedLevelName == "Intro 1")
		{	
			rootCamera.SetActive(false);
			StartCoroutine(DisplayLoadingScreen("Ui 1"));
		}
		else
		{
			// The name is stored as Base64 of its UTF-8 bytes, so reading it back needs the
			// reverse decode.
			string text = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(userName.text));
			Debug.Log(text);
			PlayerPrefs.SetString("UserName", text);
			PlayerPrefs.SetInt("SetName", 1);
			PlayerPrefs.Save();
                rootCamera.SetActive(false);
                StartCoroutine(DisplayLoadingScreen("Ui 1"));
            }
        }

	public void Tutorial()
	{
		StartCoroutine(DisplayLoadingScreen("Tutorial_Ui"));
	}

	public static IEnumerator DisplayLoadingScreen(string level)
	{
		// Needs a LoadingScene object with Loading/Bar children in the current scene; the bar's
		// parent is shown before loading begins.
		UISlider loadingBar = GameObject.Find("LoadingScene").transform.FindChild("Loading").transform.FindChild("Bar").GetComponent<UISlider>();
		loadingBar.transform.parent.gameObject.SetActive(true);
		
		AsyncOperation async = Application.LoadLevelAsync(level);
		while(!async.isDone)
		{
			loadingBar.value = async.progress;
			yield return null;
		}
	}

	public void HomePage()
	{
		Application.OpenURL("http://studio.example/");
	}
}
