/*
 * Shows a wave banner with a 3, 2, 1, go countdown, at scene start and whenever the
 * RandomEnemy_Endless on Monster_normal reports NextWave. It slides this object in with its
 * position tween and swaps sprites one second apart.
 */
using UnityEngine;
using System.Collections;

public class Wave_Endless : MonoBehaviour {
	
	public GameObject waveText;
	public UISprite waveNumber;
	
	public UISprite waveCount;
	void Start () 
	{
		StartCoroutine ( WaveMark() );
	}

	void Update () {
		
		// Starts a new WaveMark on every frame NextWave is true; the spawner clears the flag when
		// its own Update runs WaveSet, which also depends on script execution order.
		if (GameObject.Find ("Monster_normal").GetComponent<RandomEnemy_Endless> ().NextWave == true)
			StartCoroutine ( WaveMark() );
	}
	
	public IEnumerator WaveMark()
	{
		waveText.SetActive(true);
		
		yield return new WaitForSeconds( 1.0f );
		
		gameObject.GetComponent<TweenPosition>().enabled = true;
		gameObject.GetComponent<TweenPosition>().tweenFactor = 0;
		
		yield return new WaitForSeconds( 0.5f );
		
		waveCount.enabled = true;
		waveCount.width = 40;
		waveCount.height = 64;
		waveCount.spriteName = "ingamenum_3";
		
		yield return new WaitForSeconds( 1f );
		
		waveCount.width = 48;
		waveCount.height = 64;
		waveCount.spriteName = "ingamenum_2";
		
		yield return new WaitForSeconds( 1f );
		
		waveCount.width = 30;
		waveCount.height = 64;
		waveCount.spriteName = "ingamenum_1";
		
		yield return new WaitForSeconds( 1f );
		
		waveCount.width = 128;
		waveCount.height = 60;
		waveCount.spriteName = "go";

		yield return new WaitForSeconds( 1f );

		waveCount.enabled = false;
		
		waveText.SetActive(false);
	}
}
