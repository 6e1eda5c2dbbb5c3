/*
 * Handles the player's contacts in endless mode by branching on the other collider's layer. Gold
 * adds coins and saves the gold totals. A Monster or Boss is knocked upward and raises score and
 * combo. Boss4_Shot and Meteorite hits reset the combo, shake the camera and lower
 * DestroyZone_Endless's defence. Each Monster or Boss contact saves the score to the Score key,
 * which DestroyZone_Endless reads every frame; that class also resets combo through this instance.
 */
using UnityEngine;
using System.Collections;
public class PlayerState_Endless : MonoBehaviour {
	public Transform CameraPosition;

	public int goldCount;
	/// <summary>
	/// Saved totals are read once at Start. Each pickup writes base + goldCount, so the saved
	/// values reflect this run's gold without compounding; for example, 100 saved plus 3 coins is
	/// written as 103.
	/// </summary>
	private int currentGold;
	private int totalGold;
	public bool _isDealer;
	public bool _isSuperStar;
	public bool _isCheerLeader;

	private int gameGold;

	private static PlayerState_Endless _instance = null;
	public static PlayerState_Endless instance
	{
		get {
			return _instance;
		}
	}
	
	private Vector3 myPosition = Vector3.zero;

	public int combo;
	public GameObject comboImage;
	public GameObject coinGet;

	public UILabel comboText;

	public GameObject[] playerSuppoter;

	public UILabel scoreText;
	public UILabel stageText;
	public UILabel goldText;

	public int score;

	public GameObject meteoriteEffect;
	public GameObject iceEffect;

	void Awake()
	{
		_instance = this;
	}
	
	void Start () {
		// Counts scene starts: one per load of a scene holding this component.
		int gamePlayed = PlayerPrefs.GetInt ("GamePlayed");
		PlayerPrefs.SetInt ("GamePlayed", gamePlayed + 1);
		myPosition = CameraPosition.position;
		currentGold = PlayerPrefs.GetInt ("CurrentGold");
		totalGold = PlayerPrefs.GetInt ("TotalGold");

		stageText.text = Application.loadedLevelName;
		score = 0;
		comboImage.SetActive (false);
		comboImage.transform.localPosition = new Vector3 (175f, 285f, 0f);
	}

	/// <summary>
	/// Shakes the camera around (0, 0, -10) using the same per-frame offset-and-restore pattern as
	/// the wall; 0.05 s is about 3 frames at 60 fps.
	/// </summary>
	IEnumerator DieProcess( float shakeTime, float shakeSense ) 
	{
		float deltaTime = 0.0f;
		
		while( deltaTime < shakeTime )
		{
			deltaTime += Time.deltaTime;
			
			CameraPosition.position = new Vector3(0,0,-10);
			
			Vector3 pos = Vector3.zero;
			pos.x = Random.Range( -shakeSense, shakeSense );
			pos.y = Random.Range( -shakeSense, shakeSense );
			CameraPosition.position += pos;
			
			yield return new WaitForEndOfFrame();
			
			CameraPosition.position = new Vector3(0,0,-10);
		}
	}

	void Update () {
		gameGold = goldCount;
		goldText.text = ": " + gameGold;
	}

	void OnTriggerEnter2D(Collider2D other) {
		// DefancePoint is re-read from PlayerPrefs on every contact and saved incremented after
		// each Monster or Boss hit. It is a persisted count that nothing here resets, and it is
		// separate from the zone's defence fields.
		int defencePoint = PlayerPrefs.GetInt("DefancePoint");

		int layer = other.gameObject.layer;
		if(layer == LayerMask.NameToLayer("Gold")){
			// The dealer flag doubles each coin: 2 instead of 1.
			if(_isDealer == true){
				goldCount+=2;

			}
			else if(_isDealer == false){
				goldCount+=1;
			}
			PlayerPrefs.SetInt("CurrentGold", currentGold + goldCount);
			PlayerPrefs.SetInt("TotalGold", totalGold + goldCount);
			Destroy(other.gameObject);
			coinGet.SetActive(true);
		}

		else if(layer == LayerMask.NameToLayer("Monster") || layer == LayerMask.NameToLayer("Boss"))
		{
			Vector2 jumpVelocity = new Vector2(0f, 20f);
			// A ForceMode2D.Impulse of 20 changes the enemy's upward velocity by 20 divided by its
			// mass.
			other.rigidbody2D.AddForce(jumpVelocity, ForceMode2D.Impulse);
			combo += 1; 


			defencePoint += 1;
			StartCoroutine( DieProcess( 0.05f, 0.1f ) );

			// Each of the two flags adds one point: 3 with both, 2 with either, 1 with neither.
			if (_isSuperStar == true && _isCheerLeader == true){
				score+= 3;
			} 
			else if(_isSuperStar == true || _isCheerLeader == true){		
				score+=2;
			} 
			else {
				score+=1;
			}
			// The label and the saved Score are updated before the combo bonus below is added. For
			// example, score 10 at combo 16 becomes 11, shows as 110 and is saved, then the bonus
			// raises it to 13, which appears only on the next contact.
			scoreText.text = string.Empty + score * 10;
			PlayerPrefs.SetInt ("DefancePoint", defencePoint); 
			PlayerPrefs.SetInt ("Score", score); 
			PlayerPrefs.Save();

			// Combo tiers: 1 to 14 uses combo1_ sprites and adds +1 only above 5; 15 to 29 uses
			// combo2_ and adds +2; 30 and up uses combo3_ and adds +3. Random.Range(1, 4) picks
			// sprite variant 1, 2 or 3.
			if(combo > 0 && combo < 15){
				int rand = Random.Range(1, 4);
				comboImage.SetActive (true);
				comboImage.GetComponent<UISprite> ().spriteName = "combo1_" + rand;
				comboImage.GetComponent<TweenScale>().enabled = true;
				comboImage.GetComponent<TweenScale>().tweenFactor = 0;
				if(combo > 5){
					score+=1;
				}
				comboText.text = string.Empty + combo;
			}
			else if (combo >= 15 && combo <30){
				int rand = Random.Range(1, 4);
				comboImage.SetActive (true);
				comboImage.GetComponent<UISprite> ().spriteName = "combo2_" + rand;
				comboImage.GetComponent<TweenScale>().enabled = true;
				comboImage.GetComponent<TweenScale>().tweenFactor = 0;
				score+=2;
				comboText.text = string.Empty + combo;
			} 
			else if( combo >=30){
				int rand = Random.Range(1, 4);
				comboImage.SetActive (true);
				comboImage.GetComponent<UISprite> ().spriteName = "combo3_" + rand;
				comboImage.GetComponent<TweenScale>().enabled = true;
				comboImage.GetComponent<TweenScale>().tweenFactor = 0;
				score+=3;
				comboText.text = string.Empty + combo;
			}
			
		}



		else if (layer == LayerMask.NameToLayer ("Boss4_Shot")) {
			GameObject iceEffect1 = Instantiate( iceEffect) as GameObject;
			iceEffect1.transform.position = this.gameObject.transform.position;

			StartCoroutine( DieProcess( 0.1f, 0.1f ) );

			combo = 0;
			comboImage.SetActive (false);

			// Requires a DestroyZone_Endless instance in the scene; each hit lowers its defence by
			// one.
			DestroyZone_Endless.instance.cur_defencePoint--;

			// The shot is not destroyed; disabling its collider stops it from entering this
			// trigger again.
			other.GetComponent<Collider2D>().enabled = false;
		} 


		else if (layer == LayerMask.NameToLayer ("Missile")) {
			Destroy(other.gameObject);
		} 

		else if (layer == LayerMask.NameToLayer("Meteorite")) {
			if(PlayerPrefs.GetInt("SE") == 1){
				// When SE is 1, plays the hitByBoss clip from the PlayerMove component on this
				// same object at the world origin.
				AudioSource.PlayClipAtPoint(this.gameObject.GetComponent<PlayerMove>().hitByBoss,Vector3.zero); 
			}
			Destroy(other.gameObject);
			GameObject me = Instantiate(meteoriteEffect) as GameObject;
			me.transform.position = this.gameObject.transform.position;
			
			StartCoroutine( DieProcess( 0.1f, 0.1f ) );
			
			combo = 0;
			comboImage.SetActive (false);
			DestroyZone_Endless.instance.cur_defencePoint--;
		}
	}



}
