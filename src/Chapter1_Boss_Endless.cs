/*
 * Drives an endless-mode boss as a chain of restarting Attck coroutines: every 0.2 seconds it
 * drops one shot below itself until idleCount reaches 6, then holds still, fires a 56-shot
 * sweeping barrage, shrinks and advances bossPattern. Once bossPattern reaches 3 it plays a death
 * effect, credits a boss clear to the spawner on "Monster_normal" and removes itself. IdleCount
 * and BossAttck just set fields that Attck and Update read.
 */
using UnityEngine;
using System.Collections;

public class Chapter1_Boss_Endless : MonoBehaviour {
	
	public GameObject bossShot;
	private STAGE1 state;
	private Animator animator;
	/// <summary>
	/// Set by BossAttck and consumed by the next Update, which returns the animator to IDLE and
	/// clears it, so one request gives one state change.
	/// </summary>
	private bool bossAttck;
	
	public GameObject next;	
	
	public GameObject win;
	public GameObject hited;
	public GameObject bossDie;

	private Vector3 bossSizeFrom;
	private Vector3 bossSizeTo;
	
	/// <summary>
	/// Raised by IdleCount; the barrage branch runs at 6 and resets it to 0.
	/// </summary>
	private int idleCount;
	public int bossPattern;
	
	public float shotAngle;
	public float shotAngleRate;
	public float shotSpeed;
	// Use this for initialization
	void Start () {
		animator= GetComponent<Animator>();
		state= STAGE1.IDLE;
		animator.SetInteger("State",(int) state);	
		
		bossSizeFrom = new Vector3(0.8f,0.8f,0.1f);
		bossSizeTo = new Vector3(0.48f,0.48f,0.48f);
		
		StartCoroutine(Attck(shotAngle,shotAngleRate,shotSpeed));
	}
	
	// Update is called once per frame
	void Update () {
		
		if(bossAttck){state= STAGE1.IDLE;animator.SetInteger("State",(int) state);bossAttck = false;}

	}
	
	IEnumerator Attck(float angle, float angle_rate, float speed)
	{
		// Branches are rechecked on every restart, so death takes priority as soon as bossPattern
		// reaches 3, even if idleCount is 6 or more.
		if(bossPattern>=3)
		{
			GetComponent<TweenPosition>().enabled = false;
			gameObject.transform.position=new Vector3(0,2.5f,0);

			state= STAGE1.ATTCK;
			animator.SetInteger("State",(int) state);

			yield return new WaitForSeconds(0.2f);

			// Zeroing both ends of the scale tween shrinks the boss away while the death effect
			// plays at its position.
			GetComponent<TweenScale>().from = bossSizeFrom*0;
			GetComponent<TweenScale>().to = bossSizeTo*0;
			GameObject die=Instantiate(bossDie) as GameObject;
			die.transform.position=gameObject.transform.position;
			yield return new WaitForSeconds(2);
			GameObject.Find("Monster_normal").GetComponent<RandomEnemy_Endless>().BossClear++;
			Destroy(die);
			
			// Destroy takes effect at the end of the frame, so the call after it still runs.
			Destroy(gameObject);
			
			
			DestroyZone_Endless.instance.Exp();	
		}
		
		else if(idleCount>=6)
		{
			gameObject.transform.position=new Vector3(0,2.5f,0);
			GetComponent<TweenPosition>().enabled = false;
			yield return new WaitForSeconds(3.0f);
			
			state= STAGE1.ATTCK;
			animator.SetInteger("State",(int) state);
		
			// angle is a local copy, so sweep progress lasts only for this barrage; the restart
			// passes shotAngle again.
			for(int i=0; i<56; ++i)
			{
				yield return new WaitForSeconds(0.1f);
				GameObject clone = Instantiate(bossShot,gameObject.transform.position,Quaternion.identity) as GameObject;
				
				// With angle 0 the velocity is (0, -1.8), straight down; other angles lean the
				// shot sideways.
				clone.rigidbody2D.velocity= new Vector2(angle,-90) * 0.02f;
				angle=angle+angle_rate;
				
				// Reaching 70 mirrors the sweep and pauses 1 second; shotAngle -70 with rate 10
				// reaches 70 after 14 shots, then restarts at -70.
				if(angle>=70.0f)
				{
					angle=-angle;
					
					yield return new WaitForSeconds(1.0f);
				}
				
				
			}

			// The new sizes are written back, so shrinking compounds: the from scale goes 0.8,
			// 0.4, 0.2 over successive barrages.
			GetComponent<TweenScale>().from = bossSizeFrom*0.5f;
			GetComponent<TweenScale>().to = bossSizeTo*0.7f;

			bossSizeFrom = GetComponent<TweenScale>().from;
			bossSizeTo = GetComponent<TweenScale>().to;
			
			yield return new WaitForSeconds(2.0f);
			
			GetComponent<TweenPosition>().enabled = true;
			idleCount=0;
			bossPattern++;
			
			StartCoroutine(Attck(shotAngle,shotAngleRate,shotSpeed));
		}

		else
		{
			// Default step: one shot one unit below the boss, then a new Attck after 0.2 seconds,
			// repeating until another branch is selected.
			GameObject obj=Instantiate(bossShot)as GameObject;
			obj.transform.position=gameObject.transform.position+new Vector3(0,-1,0);
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(Attck(shotAngle,shotAngleRate,shotSpeed));
		}
	}

	void BossAttck()
	{
		bossAttck = true;
	}

	void IdleCount()
	{
		idleCount++;
	}
}
