/*
 * Keeps the music and effect toggles in step with the BGM and SE PlayerPrefs. Awake reads both
 * values, and each button flips its flag, stores 1 or 0 and dims its check sprite to 0.1 alpha
 * when the sound is off. Music is switched through the AudioSource on ButtonManager, while SE is
 * only stored, for CastingStyle to read.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public UISprite BGMCK;
	public UISprite SECK;

	private bool isBGM = true;
	private bool isSE = true;

	// Use this for initialization
	void Awake () {
		// Any value other than 1, including a missing key read as 0, counts as off.
		if(PlayerPrefs.GetInt("BGM") == 1)
		{
			isBGM = true;
			BGMCK.alpha = 1.0f;
			GameObject.Find("ButtonManager").GetComponent<AudioSource>().enabled = true;
		}
		else
		{
			isBGM = false;
			BGMCK.alpha = 0.1f;
			GameObject.Find("ButtonManager").GetComponent<AudioSource>().enabled = false;
		}

		if(PlayerPrefs.GetInt("SE") == 1)
		{
			isSE = true;
			SECK.alpha = 1.0f;
		}
		else
		{
			isSE = false;
			SECK.alpha = 0.1f;
		}
	}

	void Start()
	{
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void BGMButton()
	{
		Debug.Log("OnBGM");
		isBGM = !isBGM;

		if(isBGM)
		{
			PlayerPrefs.SetInt("BGM",1);
			BGMCK.alpha = 1.0f;
			GameObject.Find("ButtonManager").GetComponent<AudioSource>().enabled = true;
		}
		else
		{
			PlayerPrefs.SetInt("BGM",0);
			BGMCK.alpha = 0.1f;
			GameObject.Find("ButtonManager").GetComponent<AudioSource>().enabled = false;
		}
	}

	public void SEButton()
	{
		Debug.Log("OnBGM");
		isSE = !isSE;

		if(isSE)
		{
			PlayerPrefs.SetInt("SE",1);
			SECK.alpha = 1.0f;
		}
		else
		{
			PlayerPrefs.SetInt("SE",0);
			SECK.alpha = 0.1f;
		}
	}
}
