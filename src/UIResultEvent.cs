using UnityEngine;

public class UIResultEvent : MonoBehaviour {

	public UILabel bestScoreText;   // 최고 점수
	public UILabel scoreText;  // 점수

	int bestScore;    
	int score;

	void OnTitle () {
		Application.LoadLevel ("Title");
	}
	
	void OnRetry () {
		Application.LoadLevel ("Game_proto");
	}

	// Use this for initialization
	void Start () {
		// Both values default to 0 when nothing has been saved yet.
		bestScore = PlayerPrefs.GetInt ("BestScore", 0);
		score = PlayerPrefs.GetInt ("Score", 0);

		if (score > bestScore) {
			bestScore = score;  // 플레이 시 기록이 최고기록보다 높다면~
			PlayerPrefs.SetInt("BestScore", bestScore);  //bestscore 를 최고 기록으로 셋팅.
		}

		// The stored score is in raw units; only the display is multiplied by 10.
		scoreText.text = "Score : " + score * 10;   //score 에 10을 곱해 점수로 표시함.
		bestScoreText.text = "BestScore : " + bestScore * 10;  //bestscore 에 10을 곱해 점수로 표시함.
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
