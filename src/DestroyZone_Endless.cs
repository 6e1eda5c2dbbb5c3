/*
 * Tracks the wall's defence points in endless mode and decides how a run ends. OnTriggerEnter2D
 * takes a point for each Monster or red Boss_Shot contact, resets PlayerState_Endless's combo and
 * shakes the wall, while PlayerState_Endless lowers cur_defencePoint directly through the shared
 * instance. Update redraws the hp bar each frame. At zero it first pauses time and opens the
 * continue prompt, and once continueGame is set it shows the lose screen. A win is declared when
 * an EnemyEnd(Clone) object falls to local y -5, which grants experience through Exp and advances
 * saved chapter and stage progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class DestroyZone_Endless : MonoBehaviour {

	private GoogleMobileAds.Api.BannerView bannerView;
	private float adTime;
	
	/// <summary>
	/// The hp bar fill is cur_defencePoint / _defencePoint, so 3 of 5 fills 0.6 of it.
	/// </summary>
	public float cur_defencePoint;
	/// <summary>
	/// Awake overwrites this with 5 + Level / 10 using integer division, so Level 25 gives 5 + 2 =
	/// 7.
	/// </summary>
	public float _defencePoint = 5f;
	public Transform wall;

	public UISprite hpBar;

	public GameObject win;
	public GameObject lose;
	public bool isLose;

	public UILabel loseScore;
	public UILabel winScore;

	public int _score;
	public int _stage;
	public int _chapter;

	public List<GameObject> enemy;

	public GameObject hited;
	public GameObject enteringEffect;

	private static DestroyZone_Endless _instance = null;
	/// <summary>
	/// Set in Awake to the instance that woke last; PlayerState_Endless uses it to lower defence.
	/// </summary>
	public static DestroyZone_Endless instance
	{
		get {
			return _instance;
		}
	}


	public bool continueGame;
	public GameObject continuePop;

	public int setState; // 1 = win, 2 = lose

	void Awake()
	{
		_instance = this;
		_defencePoint = 5 + (PlayerPrefs.GetInt("Level") / 10);
		Debug.Log (PlayerPrefs.GetInt("Level"));
		Debug.Log (PlayerPrefs.GetInt("Level") / 10);
		cur_defencePoint = _defencePoint;
		win.SetActive (false);
		lose.SetActive (false);
		isLose = false;
		Debug.Log ("Continue");
		// GameObject.Find only returns active objects, so Continue must be active when the scene
		// loads; it is hidden here until defence runs out.
		continuePop = GameObject.Find ("Continue");
		continuePop.SetActive(false);
		Debug.Log ("Continue");
	}

	void Start () {
		// Keeps the saved highest chapter at least 1, so the win branch compares against a valid
		// floor.
		if (PlayerPrefs.GetInt ("Chapter") < 1) {
			PlayerPrefs.SetInt("Chapter", 1);
		}
		// PlayerState_Endless writes the running score to this key and Update reads it back, so
		// the key is cleared at the start of each run.
		PlayerPrefs.SetInt ("Score", 0);
		_chapter = PlayerPrefs.GetInt ("CurrentChapter");
		Debug.Log (PlayerPrefs.GetInt ("CurrentChapter"));
		Debug.Log (PlayerPrefs.GetInt ("Chapter"));

		if (PlayerPrefs.GetInt ("SE") == 1) {
			win.GetComponent<AudioSource>().enabled = true;
			lose.GetComponent<AudioSource>().enabled = true;
		}

		else {
			win.GetComponent<AudioSource>().enabled = false;
			lose.GetComponent<AudioSource>().enabled = false;
		}

		if (PlayerPrefs.GetInt ("BGM") == 1) {
			GameObject.Find ("BG_daygrass").GetComponent<AudioSource>().enabled = true;
			// Past chapter 1 the background music plays at 0.3 volume; otherwise it plays at full
			// volume.
			if(_chapter>1){
				GameObject.Find ("BG_daygrass").GetComponent<AudioSource>().volume=0.3f;
			}

			else{
				GameObject.Find ("BG_daygrass").GetComponent<AudioSource>().volume=1f;
			}

		}

		else {
			GameObject.Find ("BG_daygrass").GetComponent<AudioSource>().enabled = false;
		}

		wall = GameObject.Find ("wall").transform;
	}

	void Update () {

		// The score is shown multiplied by 10 on both result screens, so a saved 12 displays as
		// 120.
		_score = PlayerPrefs.GetInt ("Score", 0);

		hpBar.fillAmount = cur_defencePoint / _defencePoint;
		// This check repeats every frame while defence is at or below zero, so everything inside
		// it runs repeatedly, not once.
		if (cur_defencePoint <= 0) {
			loseScore.text = string.Empty + _score * 10;
			GameObject.Find("Player_BS").GetComponent<PlayerMove>().playerPause = true;

			// continueGame is never cleared in this class, so after one continue the next drop to
			// zero skips the prompt and goes straight to the lose screen.
			if(continueGame == false){
				Time.timeScale = 0;
				continuePop.SetActive(true);
				// Puts the wall back at the same rest position WallShake uses.
				wall.position = new Vector3 (0, -4.2f, 0);
			}
			
			else if(continueGame == true){
				setState = 2;
				// FindGameObjectWithTag returns a single object, so each frame removes at most one
				// Boss, Enemy and Boss_Shot; because this branch repeats every frame, the rest are
				// cleared over the following frames.
				if (GameObject.FindGameObjectWithTag ("Boss")) {
					Destroy (GameObject.FindGameObjectWithTag ("Boss"));
				}

				lose.SetActive (true);
				isLose = true;
				GameObject.Find("Suppoter_Panel/SuppoterPos1").GetComponent<Collider>().enabled = false;
				if (GameObject.FindGameObjectWithTag ("Enemy")) {
					Destroy (GameObject.FindGameObjectWithTag ("Enemy"));
				}
				if (GameObject.FindGameObjectWithTag ("Boss_Shot")) {
					Destroy (GameObject.FindGameObjectWithTag ("Boss_Shot"));
				}




				loseScore.text = string.Empty + _score * 10;
			}
		}

		// With no EnemyEnd(Clone) in the scene, there is no win check this frame.
		if (GameObject.Find ("EnemyEnd(Clone)") == null) {
			return;
		}

		else {
			// Not after a loss; Exp() is counted once while the object stays below -5.
			if (GameObject.Find ("EnemyEnd(Clone)").transform.localPosition.y <= -5f && setState != 2) {	
				if (setState == 0) Exp();
				setState = 1;
				win.SetActive (true);
				GameObject.Find("Suppoter_Panel/SuppoterPos1").GetComponent<Collider>().enabled = false;

				winScore.text = string.Empty + _score * 10;

				if (GameObject.FindGameObjectWithTag ("Enemy")) {
					Destroy (GameObject.FindGameObjectWithTag ("Enemy"));
				}

				// Stage 9 or higher finishes the chapter: the saved Chapter rises only when this
				// chapter is higher than it, and Stage is reset to 0.
				if(_stage >= 9){
					if(_chapter > PlayerPrefs.GetInt("Chapter")){
						PlayerPrefs.SetInt("Chapter", _chapter);
						PlayerPrefs.SetInt("Stage", 0);
					}
				}
				
				else if(_stage == PlayerPrefs.GetInt("Stage")){
					if(Application.loadedLevelName != "Tutor1_1"){
						PlayerPrefs.SetInt("Stage", _stage+1);
					}
					else{
						PlayerPrefs.SetInt("Stage", _stage);
					}
				}
			}
		}
		
	}

	/// <summary>
	/// Adds to the saved EXP float using a chapter-by-stage table; for example, chapter 2 stage 5
	/// falls in the 4 to 6 band and adds 10. Combinations with no branch, such as chapter 1 stage 0
	/// or chapter 5, add nothing.
	/// </summary>
	public void Exp(){
		if (_chapter == 1) {
			if(_stage == 1){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 7);
			}
			else if(_stage > 1 && _stage <= 6){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 8);
			}
			else if(_stage > 6 && _stage <= 8){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 9);
			}
			else if(_stage == 9){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 11);
			}
		}
		else if (_chapter == 2) {
			if(_stage == 1){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 8);
			}
			else if(_stage > 1 && _stage <= 3){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 9);
			}
			else if(_stage > 3 && _stage <= 6){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 10);
			}
			else if(_stage > 6 && _stage <= 8){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 11);
			}
			else if(_stage == 9){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 13);
			}
		} 
		else if (_chapter == 3) {
			if(_stage >= 0 && _stage <= 2){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 11);
			}
			else if(_stage == 3){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 12);
			}
			else if(_stage == 4){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 13);
			}
			else if(_stage == 5){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 14);
			}
			else if(_stage == 6){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 15);
			}
			else if(_stage == 7){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 16);
			}
			else if(_stage == 8){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 17);
			}
			else if(_stage == 9){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 20);
			}
				}
		else if (_chapter == 4) {
			if(_stage == 1){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 18);
			}
			else if(_stage > 1 && _stage <= 3){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 19);
			}
			else if(_stage > 3 && _stage <= 5){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 20);
			}
			else if(_stage == 6){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 21);
			}
			else if(_stage == 7){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 22);
			}
			else if(_stage == 8){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 23);
			}
			else if(_stage == 9){
				PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 25);
			}
		} 
	} 

	/// <summary>
	/// Monsters cost a point, and so do Boss_Shot objects, but only when their sprite colour is
	/// exactly Color.red. Every other collider entering the zone is destroyed without any damage.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		int layer = other.gameObject.layer;
		if(layer == LayerMask.NameToLayer("Monster") || ( layer == LayerMask.NameToLayer("Boss_Shot") && other.GetComponent<SpriteRenderer>().color == Color.red) )
		{
			PlayerState_Endless.instance.combo = 0;
			PlayerState_Endless.instance.comboImage.SetActive(false);
		
			// There is no floor here; several hits in one frame can push the value below zero, and
			// Update treats anything at or below zero as a loss.
			cur_defencePoint--;
			StartCoroutine( WallShake( 0.3f, 0.3f ) );
			
			hited.SetActive(true);
			hited.GetComponent<TweenColor>().enabled = true;
			// Resetting the tween factor to 0 restarts the hit flash on every hit, even if the
			// previous flash has not finished.
			hited.GetComponent<TweenColor>().tweenFactor = 0;
			GameObject ei = Instantiate (enteringEffect) as GameObject;
			ei.transform.position = other.gameObject.transform.position;
		}
		else
		{
			Destroy(other.gameObject);
		}
		
	}
	
	/// <summary>
	/// Each frame places the wall at rest plus a random offset within ±shakeSense on x and y, then
	/// returns it to rest after the frame ends. This continues until shakeTime seconds of scaled
	/// time pass; 0.3 s is about 18 frames at 60 fps. While Time.timeScale is 0, Time.deltaTime is
	/// 0, so the loop does not advance.
	/// </summary>
	IEnumerator WallShake( float shakeTime, float shakeSense ) 
	{
		float deltaTime = 0.0f;

		while( deltaTime < shakeTime )
		{
			deltaTime += Time.deltaTime;
			
			wall.position = new Vector3(0f,-4.2f,0f);
			
			Vector3 pos = Vector3.zero;
			pos.x = Random.Range( -shakeSense, shakeSense );
			pos.y = Random.Range( -shakeSense, shakeSense );
			wall.position += pos;


			yield return new WaitForEndOfFrame();
			
			// Because the reset comes after WaitForEndOfFrame, each offset shows for only one
			// rendered frame, and the wall finishes at rest.
			wall.position = new Vector3(0f,-4.2f,0f);;
		}
	}
	
}
