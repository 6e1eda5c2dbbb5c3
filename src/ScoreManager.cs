using UnityEngine;

public class ScoreManager : MonoBehaviour {

	
	int goldCount = 0;
	int score = 0;

	
	public UILabel scoreText;
	public UILabel meterText; 
	public UILabel goldText;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Writes the score every frame so the result screen can read it from "Score".
		PlayerPrefs.SetInt ("Score", score);

	}

}
