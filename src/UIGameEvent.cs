/*
 * OnPause flips the pause state. Pausing disables Player_BS's PlayerMove and SuppoterPos1's
 * BoxCollider, moves pausedText to local (0, 0, 0) and sets Time.timeScale to 0; the next call
 * undoes each of these. Start puts pausedText at x = 500, the same place unpausing returns it to.
 */
using UnityEngine;

public class UIGameEvent : MonoBehaviour {

	public GameObject pausedText;
	
	private bool isPause;
	
	public void OnPause () 
	{
		Debug.Log ("OnPause");
		isPause = !isPause;
		
		if (isPause == true) {
			GameObject.Find ("Player_BS").GetComponent<PlayerMove> ().enabled = false;
			GameObject.Find ("SuppoterPos1").GetComponent<BoxCollider> ().enabled = false;
			pausedText.transform.localPosition = new Vector3 (0, 0, 0);
			Time.timeScale = 0;
		} else {
			pausedText.transform.localPosition = new Vector3(500, 0, 0);
			GameObject.Find ("Player_BS").GetComponent<PlayerMove>().enabled = true;
			GameObject.Find ("SuppoterPos1").GetComponent<BoxCollider>().enabled = true;
			Time.timeScale = 1;
		}
		
	}
	
	
	public void RetryButton (){
	}
	
	public void QuitButton (){
		
	}
	
	// Use this for initialization
	void Start () {
		pausedText.transform.localPosition = new Vector3(500, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
