/*
 * Runs the boss through an Attck coroutine that restarts itself. Each run fires one shot below the
 * boss, fires a fan barrage once idleCount reaches 6, or plays the defeat sequence once
 * bossPattern reaches 3. BossAttck and IdleCount set the state that Update and Attck read. On
 * defeat, progress is saved to PlayerPrefs and the win screen is shown.
 */
using UnityEngine;
using System.Collections;

public class Chapter1_Boss : MonoBehaviour {
	
	public GameObject bossShot;
	private STAGE1 state;
	private Animator animator;
	private bool bossAttck;
	public GameObject next;
	public GameObject win;
	public GameObject hited;
	public GameObject bossDie;
	private Vector3 bossSizeFrom;
	private Vector3 bossSizeTo;
	private int idleCount;
	public int bossPattern;
	public float shotAngle;
	public float shotAngleRate;
	public float shotSpeed;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		state = STAGE1.IDLE;
		animator.SetInteger("State",(int)state);
		bossSizeFrom = new Vector3(0.8f, 0.8f, 0.1f);
		bossSizeTo = new Vector3(0.48f, 0.48f, 0.48f);
		// The non-defeat branches of Attck restart it themselves, so this one call keeps the boss
		// attacking until it is destroyed.
		StartCoroutine(Attck(shotAngle, shotAngleRate, shotSpeed));
	}
	
	// Update is called once per frame
	void Update () {
		// Returns the animator to IDLE on the frame after BossAttck sets the flag.
		if(bossAttck)
		{
			state = STAGE1.IDLE;
			animator.SetInteger("State",(int)state);
			bossAttck = false;
		}
	}

	IEnumerator Attck(float angle, float angle_rate, float speed) 
	{
		if(bossPattern >= 3)
		{
			gameObject.GetComponent<TweenPosition>().enabled = false;;
			gameObject.transform.position = new Vector3(0, 2.5f, 0);
			state = STAGE1.ATTCK;
			animator.SetInteger("State", (int)state);

			yield return new WaitForSeconds(0.2f);

			// A zero multiplier makes the scale tween shrink the boss to nothing.
			gameObject.GetComponent<TweenScale>().from = bossSizeFrom * 0;
			gameObject.GetComponent<TweenScale>().to = bossSizeTo * 0;

			GameObject clone = Instantiate(bossDie) as GameObject;
			clone.transform.position = gameObject.transform.position;
			
			yield return new WaitForSeconds(2f);

			GameObject.Find("Player_BS").GetComponent<PlayerMove>().enabled = false;
			GameObject.Find("SuppoterPos1").GetComponent<BoxCollider>().enabled = false;
			DestroyZone.instance.Exp();
			// Example: a _score of 37 shows "370".
			DestroyZone.instance.winScore.text = "" + DestroyZone.instance._score * 10;

			if(GameObject.FindGameObjectWithTag("Enemy"))
				Destroy(GameObject.FindGameObjectWithTag("Enemy"));
			// At stage 9 or above, only a higher chapter is saved, and the stage resets to 0.
			// Below that, the next stage unlocks only when the current stage equals the saved one,
			// so replaying an earlier stage leaves progress unchanged.
			if(DestroyZone.instance._stage >= 9)
			{
				if(DestroyZone.instance._chapter > PlayerPrefs.GetInt("Chapter")){
					PlayerPrefs.SetInt("Chapter", DestroyZone.instance._chapter);
					PlayerPrefs.SetInt("Stage", 0);
				}
			}else
			{
				if(DestroyZone.instance._stage == PlayerPrefs.GetInt("Stage")){
						PlayerPrefs.SetInt("Stage", DestroyZone.instance._stage + 1);
					}
			}
			win.SetActive(true);
			Destroy(clone);
			Destroy(gameObject);
		}
		else if(idleCount >= 6)
		{
			gameObject.transform.position = new Vector3(0, 2.5f, 0);
			gameObject.GetComponent<TweenPosition>().enabled = false;
			yield return new WaitForSeconds(3f);
		
			state = STAGE1.ATTCK;
			animator.SetInteger("State",(int)state);
	
			// Fires 56 shots, 0.1 s apart; an angle of 10 gives a velocity of (0.2, -1.8).
			for(int i = 0;i < 56;i++)
			{
				yield return new WaitForSeconds(0.1f);
                GameObject clone = Instantiate(bossShot, gameObject.transform.position, Quaternion.identity) as GameObject;
                clone.rigidbody2D.velocity = new Vector2(angle, -90f) * 0.02f;
				angle = angle += angle_rate;
				// Once the angle reaches 70 it flips sign, and the sweep restarts from the other
				// side after a one-second pause.
				if(angle >= 70)
				{
					angle = -angle;
					yield return new WaitForSeconds(1f);
				}

			}
			// The results are stored back, so the sizes compound: from becomes (0.4,0.4,0.05)
			// after one barrage and (0.2,0.2,0.025) after two.
			gameObject.GetComponent<TweenScale>().from = bossSizeFrom * 0.5f;
			gameObject.GetComponent<TweenScale>().to = bossSizeTo * 0.7f;
			bossSizeFrom = gameObject.GetComponent<TweenScale>().from;
			bossSizeTo = gameObject.GetComponent<TweenScale>().to;
			yield return new WaitForSeconds(2f);
			gameObject.GetComponent<TweenPosition>().enabled = true;
			idleCount = 0;
			bossPattern++;
			StartCoroutine(Attck(shotAngle, shotAngleRate, shotSpeed));
		}
		else
		{
			GameObject clone = Instantiate(bossShot) as GameObject;
			clone.transform.position = gameObject.transform.position + new Vector3(0,-1f,0);
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(Attck(shotAngle, shotAngleRate, shotSpeed));
		}
	}

	void BossAttck()
	{
		bossAttck = true;
	}

	void IdleCount()
	{
		idleCount ++;
	}

}
