/*
 * Runs a boss that cycles through attack patterns, spawning shot prefabs below itself, and loses
 * one HP per Boss_Shot-layer collider it touches. Attck is a self-restarting coroutine that fires
 * only after IdleCount has raised idleCount, then resets the counter and advances bossPattern.
 * BossAttck sets a flag that makes Update hold the animator in IDLE until the next attack clears
 * it. At zero HP, Update stops all coroutines, plays DIE and clears Boss_Shot-tagged objects; Win
 * records progress and removes the boss.
 */
using UnityEngine;
using System.Collections;

public class Chapter2_Boss : MonoBehaviour
{
	public GameObject bossShot;
	public GameObject bossShot_1;
	public GameObject bossShot_2;
	public GameObject bossShot_3;

	STAGE2 state;	
	public Animator animator;

	/// <summary>
	/// Set by BossAttck and cleared when an attack starts; while true, Update forces IDLE every
	/// frame.
	/// </summary>
	bool bossAttck;
	public GameObject next;
	public GameObject win;
	public bool isWin;
	public GameObject hited;
	public GameObject bossHited;
	public GameObject bossDie;
	/// <summary>
	/// Holds the five shots of the row pattern so they can be recoloured together; needs at least
	/// five slots.
	/// </summary>
	public GameObject[] bossShot_Pos;
	public GameObject bossHitEff;

	private Vector3 bossSizeFrom;
	private Vector3 bossSizeTo;

	public int idleCount;
	/// <summary>
	/// Chooses the attack: 0–3 one shot, 4–6 a three-shot volley, 7–9 a five-shot row; advanced by
	/// one after each attack.
	/// </summary>
	public int bossPattern;
	public int bossHP;

	public float shotAngle;
	public float shotAngleRate;
	public float shotSpeed;

	void Start ()
	{
		animator = GetComponent<Animator>();
		state = STAGE2.IDLE;
		animator.SetInteger("State" , (int)state);

		bossHP = 20;

		StartCoroutine ( Attck() );

		isWin = false;
	}

	void Update ()
	{
		if ( bossAttck == true )
		{
			state = STAGE2.IDLE;
			animator.SetInteger("State" , (int)state);
		}

		// The -30 bound plus the reset to 50 keep this death branch from repeating on the
		// following frames.
		if ( bossHP <= 0 && bossHP >= -30 )
		{
			StopAllCoroutines ();
			bossHP = 50;
			state = STAGE2.DIE;
			animator.SetInteger("State" , (int)state);
			Debug.Log ( "Boss_Shot" + Time.realtimeSinceStartup );

			// Every Boss_Shot on screen is removed.
			foreach ( GameObject shot in GameObject.FindGameObjectsWithTag ( "Boss_Shot" ) ) {	
				Destroy ( shot );
			}
		}
	}

	/// <summary>
	/// Waits 0.2s, shrinks the boss to zero scale, waits 0.5s, shows the result and saves progress,
	/// then destroys the boss, which also ends this coroutine.
	/// </summary>
	public IEnumerator Win ()
	{
		DestroyZone.instance.setState = 1;
		isWin = true;

		yield return new WaitForSeconds(0.2f);

		gameObject.transform.localScale = new Vector3(0,0,0);

		yield return new WaitForSeconds(0.5f);

		DestroyZone.instance.Exp();
		GameObject.Find ( "Suppoter_Panel/SuppoterPos1").GetComponent<Collider>().enabled = false;

		// The shown score is ten times the current one: 37 points reads 370.
		DestroyZone.instance.winScore.text = "" + DestroyZone.instance._score * 10;	

		// Removes only the first Enemy-tagged object found.
		if ( GameObject.FindGameObjectWithTag ( "Enemy" ) ) {	
			Destroy ( GameObject.FindGameObjectWithTag ( "Enemy" ) );
		}

		Debug.Log ( PlayerPrefs.GetInt ( "Stage" ) );
		// From stage 9 on, a higher chapter is saved and stage progress restarts at 0; otherwise
		// clearing stage 3 with 3 saved stores 4, while replaying stage 2 changes nothing.
		if ( DestroyZone.instance._stage >= 9 )
		{
			if ( DestroyZone.instance._chapter > PlayerPrefs.GetInt ( "Chapter" ) ) {
				PlayerPrefs.SetInt ( "Chapter" , DestroyZone.instance._chapter );
				PlayerPrefs.SetInt ( "Stage" , 0 );
			}
		}
		else if ( DestroyZone.instance._stage == PlayerPrefs.GetInt ( "Stage" ) ) {
			PlayerPrefs.SetInt ( "Stage" , DestroyZone.instance._stage + 1 );
		}
		Debug.Log ( PlayerPrefs.GetInt ( "Stage" ) );

		win.SetActive(true);
		GameObject.Find("Player_BS").GetComponent<PlayerMove>().enabled = false;
		GameObject.Find("SuppoterPos1").GetComponent<BoxCollider>().enabled = false;

		Destroy ( gameObject );
	}

	/// <summary>
	/// Each run ends by starting a new Attck, forming one chain that polls once a second while not
	/// ready, lost or won, until StopAllCoroutines halts it.
	/// </summary>
	IEnumerator Attck ()
	{
		// idleCount rises only through IdleCount, so each attack waits for at least one such call
		// since the last.
		if ( idleCount >= 1 && !DestroyZone.instance.isLose && !isWin ) {
			bossAttck = false;

			if ( bossPattern >= 0 && bossPattern <= 3 ) {		
				state = STAGE2.ATTCK;
				animator.SetInteger("State" , (int)state);

				for ( int i = 0 ; i < 1 ; i++ )
				{
					yield return new WaitForSeconds(0.2f);

					GameObject _bossShot = Instantiate ( bossShot ) as GameObject;

					_bossShot.transform.position = gameObject.transform.position + new Vector3 ( 0 , -1f, 0 );
				}
			}
			else if ( bossPattern > 3 && bossPattern <= 6 ) {		
				// Shots come 0.5s apart at x offsets -1, 0, +1; the 0/1 roll swaps which prefab
				// sits in the middle versus the sides.
				state = STAGE2.ATTCK;
				animator.SetInteger("State" , (int)state);

				int Pattern = UnityEngine.Random.Range ( 0 , 2 );

				if ( Pattern == 0 )
				{
					yield return new WaitForSeconds(0.5f);

					GameObject _bossShot_1 = Instantiate ( bossShot_1 ) as GameObject;
					_bossShot_1.transform.position = gameObject.transform.position + new Vector3 ( -1f , -1f, 0 );
					yield return new WaitForSeconds(0.5f);
					GameObject _bossShot_2 = Instantiate ( bossShot_2 ) as GameObject;
					_bossShot_2.transform.position = gameObject.transform.position + new Vector3 ( 0 , -1f, 0 );
					yield return new WaitForSeconds(0.5f);
					GameObject _bossShot_3 = Instantiate ( bossShot_1 ) as GameObject;
					_bossShot_3.transform.position = gameObject.transform.position + new Vector3 ( 1f , -1f, 0 );
				}
				else if ( Pattern == 1 )
				{
					yield return new WaitForSeconds(0.5f);

					GameObject _bossShot_1 = Instantiate ( bossShot_2 ) as GameObject;
					_bossShot_1.transform.position = gameObject.transform.position + new Vector3 ( -1f , -1f, 0 );
					yield return new WaitForSeconds(0.5f);
					GameObject _bossShot_2 = Instantiate ( bossShot_1 ) as GameObject;
					_bossShot_2.transform.position = gameObject.transform.position + new Vector3 ( 0 , -1f, 0 );
					yield return new WaitForSeconds(0.5f);
					GameObject _bossShot_3 = Instantiate ( bossShot_2 ) as GameObject;
					_bossShot_3.transform.position = gameObject.transform.position + new Vector3 ( 1f , -1f, 0 );
				}
			}
			else if ( bossPattern > 6 && bossPattern <= 9 ) {
				// Skips the row when the boss is down, without advancing bossPattern or restarting
				// Attck.
				if ( bossHP <= 0 ) {
					Debug.Log ( "bossPattern" + Time.realtimeSinceStartup );
					yield break;
				}
				state = STAGE2.ATTCK;
				animator.SetInteger("State" , (int)state);

				for ( int i = 0 ; i < 5 ; i++ )
				{
					bossShot_Pos[i] = null;

					yield return new WaitForSeconds(0.2f);

					GameObject _bossShot = Instantiate ( bossShot_3 ) as GameObject;

					// x offset -2 + i places the five shots at -2, -1, 0, 1, 2 relative to the
					// boss.
					_bossShot.transform.position = gameObject.transform.position + new Vector3 ( 0 + (-2 + i) , -1f, 0 );

					// Zero gravity keeps the row hovering until something sets its velocity.
					_bossShot.GetComponent<Rigidbody2D>().gravityScale = 0f;

					bossShot_Pos[i] = _bossShot;
				}

				yield return new WaitForSeconds(0.5f);

				// After 0.5s the row alternates red-cyan-red-cyan-red or the reverse.
				int color = UnityEngine.Random.Range ( 0 , 2 );

				if ( bossHP > 0 ) {
					if ( color == 0 ) {
						Debug.Log ( "rna" + Time.realtimeSinceStartup );
						bossShot_Pos[0].GetComponent<SpriteRenderer>().color = Color.red;
						bossShot_Pos[1].GetComponent<SpriteRenderer>().color = Color.cyan;
						bossShot_Pos[2].GetComponent<SpriteRenderer>().color = Color.red;
						bossShot_Pos[3].GetComponent<SpriteRenderer>().color = Color.cyan;
						bossShot_Pos[4].GetComponent<SpriteRenderer>().color = Color.red;
					} else if ( color == 1 ) {
						Debug.Log ( "rna" + Time.realtimeSinceStartup );
						bossShot_Pos[0].GetComponent<SpriteRenderer>().color = Color.cyan;
						bossShot_Pos[1].GetComponent<SpriteRenderer>().color = Color.red;
						bossShot_Pos[2].GetComponent<SpriteRenderer>().color = Color.cyan;
						bossShot_Pos[3].GetComponent<SpriteRenderer>().color = Color.red;
						bossShot_Pos[4].GetComponent<SpriteRenderer>().color = Color.cyan;
					}
				}

				// Resetting to 0 before the increment makes the next pattern 1, so later cycles
				// run 1 through 9.
				if ( bossPattern == 9 ) {
					bossPattern = 0;
				}
			}

			idleCount = 0;
			bossPattern++;

			StartCoroutine ( Attck() );
		}
		else
		{
			yield return new WaitForSeconds(1f);

			StartCoroutine ( Attck() );
		}		
	}	

	/// <summary>
	/// A hit shakes the boss, removes the shot, shows HIT and costs one HP.
	/// </summary>
	void OnTriggerEnter2D ( Collider2D other )
	{
		if ( other.gameObject.layer == LayerMask.NameToLayer ( "Boss_Shot" ) ) {
			StartCoroutine ( Shake ( 0.3f , 0.2f ) );
			Destroy ( other.gameObject );

			state = STAGE2.HIT;
			animator.SetInteger("State" , (int)state);
			Debug.Log ( (int)state );

			bossHP--;
		}
	}

	/// <summary>
	/// Spawns a 0.2s hit effect, waits that long, then for shakeTime seconds jitters the boss
	/// within ±shakeSense of the fixed point (0, 3, 0), restoring it after each frame.
	/// </summary>
	IEnumerator Shake ( float shakeTime , float shakeSense )
	{
		float deltaTime = 0;
		
		GameObject _hited = Instantiate ( bossHited ) as GameObject;
		_hited.transform.position = gameObject.transform.position;
		bossHitEff = _hited;
		Destroy ( _hited , 0.2f );
		yield return new WaitForSeconds(0.2f);

		while ( deltaTime < shakeTime )
		{
			deltaTime += Time.deltaTime;
			gameObject.transform.position = new Vector3 ( 0 , 3f , 0 );
			Vector3 pos = Vector3.zero;            
			pos.x = Random.Range ( -shakeSense , shakeSense );
			pos.y = Random.Range ( -shakeSense , shakeSense );
			gameObject.transform.position += pos;            
			yield return new WaitForEndOfFrame();
			gameObject.transform.position = new Vector3 ( 0 , 3f , 0 );
		}
	}

	void BossAttck ()
	{
		bossAttck = true;
	}

	/// <summary>
	/// Each call lets one more attack through the idleCount &gt;= 1 gate.
	/// </summary>
	void IdleCount ()
	{
		idleCount++;
	}
}
