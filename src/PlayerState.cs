/*
 * Keeps the run's gold, score and combo, and redraws the gold label every frame. Awake stores this
 * component in a static instance for other scripts. Gold pickups add 3 or 5 and write the running
 * totals to PlayerPrefs. Monster and boss contacts push the other object up, raise the combo,
 * shake the camera, add tiered score and save it. Boss4_Shot and Meteorite contacts reset the
 * combo and lower DestroyZone's defence counter.
 */
using UnityEngine;
using System.Collections;

public class PlayerState : MonoBehaviour {

	public Transform CameraPosition;
	public int goldCount;

	private int currentGold;
	private int totalGold;
	Vector3 myPosition = Vector3.zero;
	public bool _isDealer;
	public bool _isSuperStar;
	public bool _isCheerLeader;

	private int gameGold;

	public int combo;
	public GameObject comboImage;
	public GameObject coinGet;
	public UILabel comboText;

	public GameObject[] playerSuppoter;

// score Value
	public UILabel scoreText;
	public UILabel stageText;
	public UILabel goldText;

	public int score;

	/// <summary>
	/// Set in Awake, so it is null until then; if there are several instances, the last one to wake
	/// wins.
	/// </summary>
	private static PlayerState _instance = null;
	
	public static PlayerState instance {
		get { return _instance; }
	}
	
	void Awake(){

		_instance = this;

	}

	// Effect
	public GameObject meteoriteEffect;
	public GameObject iceEffect;

	// Use this for initialization
	void Start () {

		// Counts how many times a game has started.
		int gamePlayed = PlayerPrefs.GetInt("GamePlayed");
		PlayerPrefs.SetInt("GamePlayed", gamePlayed + 1);

		myPosition = CameraPosition.position;

		currentGold = PlayerPrefs.GetInt("CurrentGold");
		totalGold = PlayerPrefs.GetInt("TotalGold");

		stageText.text = Application.loadedLevelName;

		score = 0;

		comboImage.SetActive(false);
		comboImage.transform.localPosition = new Vector3(175, 285, 0);

	}

	/// <summary>
	/// Each frame, puts the camera at (0, 0, -10) plus a random x and y offset within plus or minus
	/// shakeSense. At the end of the frame it puts the camera back. The loop runs until accumulated
	/// deltaTime reaches shakeTime, so 0.05 s at 60 fps is about 3 frames.
	/// </summary>
	IEnumerator DieProcess(float shakeTime, float shakeSense)
	{
		float deltaTime = 0f;
		while(deltaTime < shakeTime){
			deltaTime += Time.deltaTime;
			
			CameraPosition.position = new Vector3(0, 0, -10);
			
			Vector3 pos = Vector3.zero;
			pos.x = Random.Range(-shakeSense, shakeSense);
			pos.y = Random.Range(-shakeSense, shakeSense);
			
			CameraPosition.position += pos;
			
			yield return new WaitForEndOfFrame();
			
			CameraPosition.position = new Vector3(0, 0, -10);
		}

	}

	// Update is called once per frame
	void Update () {

		gameGold = goldCount;

		// GoldValue
		goldText.text = ": " + gameGold;

	}

	void OnTriggerEnter2D(Collider2D other) {
	
		// defence point
		int defencePoint = PlayerPrefs.GetInt ("DefancePoint");

		//한 큐브에 있는 트리거를 검사하는 방법.
		int layer_temp = other.gameObject.layer;

		if (layer_temp == LayerMask.NameToLayer ("Gold")) {

			// A dealer earns 5 gold per coin; everyone else earns 3.
			if(_isDealer){
				goldCount += 5;
			}
			else if(!_isDealer)
			{
				goldCount += 3;
			}

			// goldCount adds up over the whole game, so each write stores the value read in Start
			// plus all gold so far. For example, starting at 100, two pickups of 3 store 106.
			PlayerPrefs.SetInt("CurrentGold", currentGold + goldCount);
			PlayerPrefs.SetInt("TotalGold", totalGold + goldCount);
		

			Destroy(other.gameObject);

			coinGet.SetActive(true);


		} else if (layer_temp == LayerMask.NameToLayer ("Monster") || layer_temp == LayerMask.NameToLayer ("Boss")) {

			// Applies an upward impulse of 20 to the hit object's rigidbody.
			Vector2 worldForce = new Vector2 (0, 20);
			other.rigidbody2D.AddForce (worldForce, ForceMode2D.Impulse);

			combo++;
			
			defencePoint ++;

			StartCoroutine(DieProcess(0.05f, 0.1f));

			// Both flags give 3 points, either one gives 2, and neither gives 1.
			if(_isSuperStar && _isCheerLeader){
				score += 3;
			}
			else if(_isSuperStar || _isCheerLeader){
				score += 2;
				
			}
			else{
				score += 1;
			}
			
			// The label shows score times 10. It and the saved Score are written before this hit's
			// combo bonus is added, so the bonus shows up from the next hit on.
			scoreText.text = "" + score * 10;
			
			PlayerPrefs.SetInt("DefancePoint", defencePoint);
			PlayerPrefs.SetInt("Score", score);
			PlayerPrefs.Save();
			
			
			// The tiers are combo 1–14 with a combo1 sprite and +1 only above 5, combo 15–29 with
			// combo2 and +2, and combo 30 or more with combo3 and +3. The sprite suffix is a
			// random 1 to 3, and setting tweenFactor to 0 restarts the scale tween.
			if(combo > 0 && combo < 15){
				
				int comboRan = Random.Range(1, 4);
				
				comboImage.SetActive(true);
				comboImage.GetComponent<UISprite>().spriteName = "combo1_" + comboRan;
				comboImage.GetComponent<TweenScale>().enabled = true;
				comboImage.GetComponent<TweenScale>().tweenFactor = 0;
				
				if(combo > 5){
					score += 1;
				}
				
				comboText.text = "" + combo;
				
				
			}else if(combo >= 15 && combo < 30){
				
				int comboRan = Random.Range(1, 4);
				
				comboImage.SetActive(true);
				comboImage.GetComponent<UISprite>().spriteName = "combo2_" + comboRan;
				comboImage.GetComponent<TweenScale>().enabled = true;
				comboImage.GetComponent<TweenScale>().tweenFactor = 0;
				
				score += 2;	
				
				comboText.text = "" + combo;
				
			} else if(combo >= 30){
				
				
				int comboRan = Random.Range(1, 4);
				
				comboImage.SetActive(true);
				comboImage.GetComponent<UISprite>().spriteName = "combo3_" + comboRan;
				comboImage.GetComponent<TweenScale>().enabled = true;
				comboImage.GetComponent<TweenScale>().tweenFactor = 0;
				
				score += 3;
				
				comboText.text = "" + combo;
				
				
			}

		} else if (layer_temp == LayerMask.NameToLayer ("Boss4_Shot")) {

			GameObject iceEffect1 = Instantiate (iceEffect) as GameObject;
			iceEffect1.transform.position = gameObject.transform.position;
			StartCoroutine(DieProcess(0.1f, 0.1f));

			combo = 0;
			comboImage.SetActive(false);
			DestroyZone.instance.cur_defencePoint--;
			// The shot's collider is switched off, so one shot lowers the counter only once.
			other.GetComponent<Collider2D>().enabled = false;

		} else if (layer_temp == LayerMask.NameToLayer ("Missile")) {

			Destroy(other.gameObject);
			
		} else if (layer_temp == LayerMask.NameToLayer ("Meteorite")) {

			if (PlayerPrefs.GetInt ("SE") == 1) {
				
				// Reuses the hitByBoss clip from the PlayerMove on this same object.
				AudioSource.PlayClipAtPoint (gameObject.GetComponent<PlayerMove>().hitByBoss, Vector3.zero);

				
			}

			Destroy(other.gameObject);

			GameObject meteoriteEffect1 = Instantiate (meteoriteEffect) as GameObject;
			meteoriteEffect1.transform.position = gameObject.transform.position;
			StartCoroutine(DieProcess(0.1f, 0.1f));

			combo = 0;
			comboImage.SetActive(false);
			DestroyZone.instance.cur_defencePoint--;

		}
	
	}

}
