/*
 * Runs an endless-mode boss. A self-restarting coroutine chain picks one of three shot patterns
 * from a rising pattern counter. Hits from the Boss_Shot layer cost health, and Update switches to
 * the death state once HP runs out. Attacks wait until IdleCount has raised idleCount to 1 or
 * more, and each attack resets it to zero. BossAttck's flag makes Update force IDLE until the next
 * attack clears it.
 */
using UnityEngine;
using System.Collections;

public class Chapter2_Boss_Endless : MonoBehaviour {

	public GameObject bossShot;
	public GameObject bossShot_1;
	public GameObject bossShot_2;
	public GameObject bossShot_3;
	STAGE2 state;
	public Animator animator;
	bool bossAttck;
	public GameObject next;
	public GameObject win;
	public bool isWin;
	public GameObject hited;
	public GameObject bossHited;
	public GameObject bossDie;
	public GameObject[] bossShot_Pos;
	public GameObject bossHitEff;
	Vector3 bossSizeFrom;
	Vector3 bossSizeTo;
	public int idleCount;
	public int bossPattern;
	public int bossHP;
	public float shotAngle;
	public float shotAngleRate;
	public float shotSpeed;
	// Use this for initialization
	void Start(){
		animator = GetComponent<Animator> ();
		state = STAGE2.IDLE;
		animator.SetInteger ("State", (int)state);
		bossHP = 20;
		StartCoroutine (Attck ());
		isWin = false;
	}
	void Update(){
		if (bossAttck) {
			state = STAGE2.IDLE;
			animator.SetInteger ("State", (int)state);
		}
		  
		// Setting HP to 50 moves it outside the 0 to -30 window, so this branch runs only once per
		// defeat.
		if(bossHP <= 0 && bossHP >= -30)
		{
			StopAllCoroutines ();
			bossHP = 50;
			state = STAGE2.DIE;
			animator.SetInteger ("State", (int)state);
			// Every object tagged Boss_Shot on screen is removed.
			foreach (GameObject shot in GameObject.FindGameObjectsWithTag ("Boss_Shot")) {
				Destroy (shot);
			}
			// Needs an object named Monster_normal with RandomEnemy_Endless, whose BossClear
			// counter rises once per defeat.
			GameObject.Find("Monster_normal").GetComponent<RandomEnemy_Endless>().BossClear += 1;
		}
	}
	/// <summary>
	/// Sets isWin first so later Attck runs only wait. It hides the boss with zero scale after 0.2
	/// s, and 0.5 s later calls Exp and destroys one Boss_Shot object and the boss.
	/// </summary>
	public IEnumerator Win()
	{
		isWin = true;
		yield return new WaitForSeconds (0.2f);
		this.gameObject.transform.localScale = new Vector3 (0.0f, 0.0f, 0.0f);
		yield return new WaitForSeconds (0.5f);
		DestroyZone_Endless.instance.Exp ();
		Destroy (GameObject.FindGameObjectWithTag ("Boss_Shot"));
		Destroy (this.gameObject);
	}
	/// <summary>
	/// Each run either attacks and at once starts a new run, or waits one second and starts one.
	/// Ending right after starting its successor keeps a single chain going.
	/// </summary>
	IEnumerator Attck()
	{
		if (idleCount >= 1 && !isWin) {
		bossAttck = false;
		// Patterns 0 to 3 fire one bossShot one unit below the boss after 0.2 s.
		if (bossPattern >= 0 && bossPattern <= 3) {
			state = STAGE2.ATTCK;
			animator.SetInteger ("State", (int)state);
			Debug.Log("State  " + state);
			for (int k = 0; k< 1; k++) {
				yield return new WaitForSeconds (0.2f);
				GameObject obj = Instantiate (bossShot) as GameObject;
				obj.transform.position = this.gameObject.transform.position + new Vector3 (0f,-1f,0f);
			}
		} else if(bossPattern > 3 && bossPattern <= 6)
		{
			state = STAGE2.ATTCK;
			animator.SetInteger ("State", (int)state);
			// The roll of 0 or 1 picks which prefab takes the outer slots at x -1 and +1 and which
			// takes the middle. The shots come 0.5 s apart.
			int Pattern = Random.Range (0, 2);
			if(Pattern == 0)
			{
				yield return new WaitForSeconds (0.5f);
				GameObject obj_0 = Instantiate (bossShot_1) as GameObject;
				obj_0.transform.position = this.gameObject.transform.position + new Vector3 (-1f,-1f,0f);
				yield return new WaitForSeconds (0.5f);
				GameObject obj_1 = Instantiate (bossShot_2) as GameObject;
				obj_1.transform.position = this.gameObject.transform.position + new Vector3 (0f,-1f,0f);
				yield return new WaitForSeconds (0.5f);
				GameObject obj_2 = Instantiate (bossShot_1) as GameObject;
				obj_2.transform.position = this.gameObject.transform.position + new Vector3 (1f,-1f,0f);
			}else if(Pattern == 1)
			{
				yield return new WaitForSeconds (0.5f);
				GameObject obj_0 = Instantiate (bossShot_2) as GameObject;
				obj_0.transform.position = this.gameObject.transform.position + new Vector3 (-1f,-1f,0f);
				yield return new WaitForSeconds (0.5f);
				GameObject obj_1 = Instantiate (bossShot_1) as GameObject;
				obj_1.transform.position = this.gameObject.transform.position + new Vector3 (0f,-1f,0f);
				yield return new WaitForSeconds (0.5f);
				GameObject obj_2 = Instantiate (bossShot_2) as GameObject;
				obj_2.transform.position = this.gameObject.transform.position + new Vector3 (1f,-1f,0f);
			}
		}else if(bossPattern > 6 && bossPattern <= 9)
		{
			if(bossHP <= 0)
			{
				Debug.Log("bossPattern" + Time.realtimeSinceStartup);
				yield break;
			}
			state = STAGE2.ATTCK;
			animator.SetInteger ("State", (int)state);
			// Five bossShot_3 shots, 0.2 s apart, sit at x offsets -2 to +2 with gravity off. They
			// are stored in bossShot_Pos, which needs at least five slots.
			for (int i = 0; i<5; i++) {
				bossShot_Pos[i] = null;
				yield return new WaitForSeconds (0.2f);
				GameObject obj = Instantiate (bossShot_3) as GameObject;
				obj.transform.position = this.gameObject.transform.position + new Vector3 (-2f + i,-1f,0f);
				obj.GetComponent<Rigidbody2D>().gravityScale = 0;
				bossShot_Pos[i] = obj;
			}
			yield return new WaitForSeconds (0.5f);
			int color = Random.Range (0, 2);
			// If the boss still lives after 0.5 s, the row is recoloured in alternating red and
			// cyan, and the roll decides the colour of the ends.
			if(bossHP > 0)
			{
			if(color == 0)
			{
				bossShot_Pos[0].GetComponent<SpriteRenderer>().color = Color.red;
				bossShot_Pos[1].GetComponent<SpriteRenderer>().color = Color.cyan;
				bossShot_Pos[2].GetComponent<SpriteRenderer>().color = Color.red;
				bossShot_Pos[3].GetComponent<SpriteRenderer>().color = Color.cyan;
				bossShot_Pos[4].GetComponent<SpriteRenderer>().color = Color.red;
			}else if(color == 1)
			{
				bossShot_Pos[0].GetComponent<SpriteRenderer>().color = Color.cyan;
				bossShot_Pos[1].GetComponent<SpriteRenderer>().color = Color.red;
				bossShot_Pos[2].GetComponent<SpriteRenderer>().color = Color.cyan;
				bossShot_Pos[3].GetComponent<SpriteRenderer>().color = Color.red;
				bossShot_Pos[4].GetComponent<SpriteRenderer>().color = Color.cyan;
			}
			}
			// With the increment below, 9 becomes 0 and then 1, so after the first pass the cycle
			// runs 1 to 9.
			if(bossPattern == 9)
			{
				bossPattern = 0;
			}
		}
		idleCount = 0;
		bossPattern += 1;
		StartCoroutine (Attck ());
		}else{
			yield return new WaitForSeconds (1f);
			StartCoroutine (Attck ());
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		// Each Boss_Shot-layer hit destroys that object, shows HIT, starts a shake and removes 1
		// HP, so twenty hits empty the starting 20.
		int otherLayer = other.gameObject.layer;
		if (otherLayer == LayerMask.NameToLayer ("Boss_Shot")) {
						StartCoroutine(Shake(0.3f,0.2f));
						Destroy(other.gameObject);
						state = STAGE2.HIT;
						animator.SetInteger ("State", (int)state);
						bossHP -= 1;
					}
	}
	/// <summary>
	/// After a 0.2 s hit effect, it jitters the boss every frame by up to shakeSense on x and y
	/// around (0, 3, 0) for shakeTime seconds. It then puts the boss back there, so this is its
	/// rest position.
	/// </summary>
	IEnumerator Shake(float shakeTime,float shakeSense)
	{
		float deltaTime = 0f;
		//Instantiate hited effect
		GameObject obj = Instantiate (bossHited) as GameObject;
		obj.transform.position = this.gameObject.transform.position;
		bossHitEff = obj;
		Destroy (obj, 0.2f);
		
		yield return new WaitForSeconds(0.2f);
		
		while(deltaTime < shakeTime)
		{
			deltaTime += Time.deltaTime;
			this.gameObject.transform.position = new Vector3(0,3,0);
			Vector3 pos = Vector3.zero;
			
			pos.x = Random.Range (-shakeSense, shakeSense);
			pos.y = Random.Range (-shakeSense, shakeSense);
			
			this.gameObject.transform.position += pos;
			
			yield return new WaitForEndOfFrame();
			this.gameObject.transform.position = new Vector3(0,3,0);
		}
	}
	/// <summary>
	/// While this flag is set, Update forces IDLE every frame.
	/// </summary>
	void BossAttck()
	{
		bossAttck = true;
	}
	/// <summary>
	/// Attck needs this counter at 1 or more to attack.
	/// </summary>
	void IdleCount()
	{
		idleCount += 1;
	}
}
