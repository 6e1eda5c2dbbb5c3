/*
 * Runs an endless-mode boss that drops projectiles, sweeps its arms one at a time, and dies once
 * the last arm is gone. Attck makes one pass and then starts a new copy of itself, so each pass
 * picks its action again from idleCount and the bossArm slots. idleCount goes up only through
 * IdleCount and is reset to 0 after each arm attack. Below 6 a pass drops a shot, and at 6 or more
 * it swings the first remaining arm. BossAttck sets a flag that Update turns into one IDLE
 * animator write, and DieProcess shakes the main camera around a fixed home position.
 */
using System.Collections;
using UnityEngine;

public class Chapter3_Boss_Endless : MonoBehaviour
{
	public GameObject bossShot;
	public GameObject player;
	/// <summary>
	/// Attck indexes slots 0 to 5 here and in realBossArm, so both arrays need at least six
	/// entries. Attck sets a slot to null when its arm is destroyed, and a null slot is skipped
	/// from then on.
	/// </summary>
	public GameObject[] bossArm;

	public GameObject[] realBossArm;

	/// <summary>
	/// Written to the Animator's "State" integer each time it changes, so the animation follows the
	/// coroutine's phases.
	/// </summary>
	private STAGE3 state;

	private Animator animator;

	private bool bossAttck = false;

	public GameObject next;

	public GameObject win;

	public GameObject hited;

	public GameObject bossDie;

	public AudioClip bossDieSound;

	public AudioClip meteo_SE;

	private Vector3 Size;

	/// <summary>
	/// Number of IdleCount calls since the last arm attack. Attck compares it with 5 and 6 on each
	/// pass.
	/// </summary>
	private int idleCount = 0;

	public float smooth = 2f;

	public int bossPattern;

	public float shotAngle;

	public float shotAngleRate;

	public float shotSpeed;

	private void Start()
	{
		animator = GetComponent<Animator>();
		state = STAGE3.IDLE;
		animator.SetInteger("State", (int)state);
		// Starts the first pass; every later pass is started by the one before it.
		StartCoroutine(Attck());
	}

	private void Update()
	{
		// The flag lets BossAttck request the IDLE state, which is then applied here exactly once.
		if (bossAttck)
		{
			state = STAGE3.IDLE;
			animator.SetInteger("State", (int)state);
			bossAttck = false;
		}
	}

	private IEnumerator Attck()
	{
		// Slot 5 is the last arm attacked, so a null there means every arm is gone. This check
		// runs at the start of each pass.
		if (bossArm[5] == null)
		{
			yield return new WaitForSeconds(0.5f);
			state = STAGE3.DIE;
			animator.SetInteger("State", (int)state);
			yield return new WaitForSeconds(0.5f);
			GameObject obj = Instantiate(bossDie) as GameObject;
			obj.transform.position = gameObject.transform.position;
			// Effects play only when the "SE" preference is exactly 1. A missing key reads as 0,
			// so it plays no sound.
			if (PlayerPrefs.GetInt("SE") == 1)
			{
				AudioSource.PlayClipAtPoint(bossDieSound, Vector3.zero);
			}
			yield return new WaitForSeconds(1.5f);
			// After the effect and a 1.5 s wait, the scene clean-up runs. Only the first object
			// tagged "Enemy" is found and destroyed.
			DestroyZone_Endless.instance.Exp();
			if (GameObject.FindGameObjectWithTag("Enemy"))
			{
				Destroy(GameObject.FindGameObjectWithTag("Enemy"));
			}
			// Unity delays Destroy until the end of the frame, so the BossClear increment below
			// still runs in this pass.
			Destroy(gameObject);
			GameObject.Find("Monster_normal").GetComponent<RandomEnemy_Endless>().BossClear++;
			yield break;
		}
		if (idleCount <= 5)
		{
			// Starts a shake on every shot pass made while idleCount is still 0, that is, before
			// the first IdleCount call after a reset.
			if (idleCount == 0)
			{
				StartCoroutine(DieProcess(0.5f, 0.1f));
			}
			yield return new WaitForSeconds(0.3f);
			// Random.Range with ints leaves out the upper bound, so ran is 0 to 4. Values 0, 2 and
			// 4 aim at the player's current x (3 in 5). Value 1 drops at x = -1 and value 3 at x =
			// 1. Every shot spawns at y = 5.
			int ran = Random.Range(0, 5);
			float playerPos_x = player.transform.position.x;
			if (ran == 0)
			{
				if (PlayerPrefs.GetInt("SE") == 1)
				{
					AudioSource.PlayClipAtPoint(meteo_SE, Vector3.zero, 1f);
				}
				GameObject obj = Instantiate(bossShot) as GameObject;
				obj.transform.position = new Vector3(playerPos_x, 5f, 0f);
			}
			else if (ran == 1)
			{
				if (PlayerPrefs.GetInt("SE") == 1)
				{
					AudioSource.PlayClipAtPoint(meteo_SE, Vector3.zero, 1f);
				}
				GameObject obj = Instantiate(bossShot) as GameObject;
				obj.transform.position = new Vector3(-1f, 5f, 0f);
			}
			else if (ran == 2)
			{
				if (PlayerPrefs.GetInt("SE") == 1)
				{
					AudioSource.PlayClipAtPoint(meteo_SE, Vector3.zero, 1f);
				}
				GameObject obj = Instantiate(bossShot) as GameObject;
				obj.transform.position = new Vector3(playerPos_x, 5f, 0f);
			}
			else if (ran == 3)
			{
				if (PlayerPrefs.GetInt("SE") == 1)
				{
					AudioSource.PlayClipAtPoint(meteo_SE, Vector3.zero, 1f);
				}
				GameObject obj = Instantiate(bossShot) as GameObject;
				obj.transform.position = new Vector3(1f, 5f, 0f);
			}
			else if (ran == 4)
			{
				if (PlayerPrefs.GetInt("SE") == 1)
				{
					AudioSource.PlayClipAtPoint(meteo_SE, Vector3.zero, 1f);
				}
				GameObject obj = Instantiate(bossShot) as GameObject;
				obj.transform.position = new Vector3(playerPos_x, 5f, 0f);
			}
			// This pass then ends, and the new pass waits 0.3 s, so shots repeat about every 0.3 s
			// until idleCount reaches 6.
			StartCoroutine(Attck());
		}
		else if (idleCount >= 6)
		{
			// The first non-null arm in slot order is attacked, so arms are used up from 0 to 5.
			if (bossArm[0] != null)
			{
				yield return new WaitForSeconds(0.5f);
				// The tween is paused so the manual rotation below is not overwritten. It is
				// turned back on after the arm retracts.
				bossArm[0].GetComponent<TweenRotation>().enabled = false;
				for (int i = 0; i < 55; i++)
				{
					// Adds 2° per frame for 55 frames, 110° in total. Slots 2 to 4 turn 100° (50 ×
					// 2), and slot 5 turns 75° (50 × 1.5).
					bossArm[0].transform.eulerAngles += new Vector3(0f, 0f, 2f);
					yield return null;
				}
				yield return new WaitForSeconds(0.5f);
				state = STAGE3.ATTCK;
				animator.SetInteger("State", (int)state);
				yield return new WaitForSeconds(0.3f);
				for (int i = 0; i < 8; i++)
				{
					// Stretches the arm by 8 units of y scale over 8 frames and later takes the
					// same amount off, so it returns to its starting scale. Slot 4 uses 10 × 1 and
					// slot 5 uses 20 × 0.5, both 10 in total.
					bossArm[0].transform.localScale += new Vector3(0f, 1f, 0f);
					yield return null;
				}
				yield return new WaitForSeconds(0.2f);
				state = STAGE3.IDLE;
				animator.SetInteger("State", (int)state);
				for (int i = 0; i < 8; i++)
				{
					bossArm[0].transform.localScale += new Vector3(0f, -1f, 0f);
					yield return null;
				}
				bossArm[0].GetComponent<TweenRotation>().enabled = true;
				yield return new WaitForSeconds(1f);
				// The arm is removed only once its realBossArm counterpart has dropped to -6 or
				// below. Slots 0 and 1 test local y, and slots 2 to 5 test local x. Otherwise the
				// same slot is attacked again next time.
				if (realBossArm[0].transform.localPosition.y <= -6f)
				{
					Destroy(bossArm[0]);
					bossArm[0] = null;
				}
			}
			else if (bossArm[1] != null)
			{
				yield return new WaitForSeconds(0.5f);
				bossArm[1].GetComponent<TweenRotation>().enabled = false;
				for (int i = 0; i < 55; i++)
				{
					bossArm[1].transform.eulerAngles += new Vector3(0f, 0f, 2f);
					yield return null;
				}
				yield return new WaitForSeconds(0.5f);
				state = STAGE3.ATTCK;
				animator.SetInteger("State", (int)state);
				yield return new WaitForSeconds(0.3f);
				for (int i = 0; i < 8; i++)
				{
					bossArm[1].transform.localScale += new Vector3(0f, 1f, 0f);
					yield return null;
				}
				yield return new WaitForSeconds(0.2f);
				state = STAGE3.IDLE;
				animator.SetInteger("State", (int)state);
				for (int i = 0; i < 8; i++)
				{
					bossArm[1].transform.localScale += new Vector3(0f, -1f, 0f);
					yield return null;
				}
				bossArm[1].GetComponent<TweenRotation>().enabled = true;
				yield return new WaitForSeconds(1f);
				if (realBossArm[1].transform.localPosition.y <= -6f)
				{
					Destroy(bossArm[1]);
					bossArm[1] = null;
				}
			}
			else if (bossArm[2] != null)
			{
				yield return new WaitForSeconds(0.5f);
				bossArm[2].GetComponent<TweenRotation>().enabled = false;
				for (int i = 0; i < 50; i++)
				{
					bossArm[2].transform.eulerAngles += new Vector3(0f, 0f, 2f);
					yield return null;
				}
				yield return new WaitForSeconds(0.5f);
				state = STAGE3.ATTCK;
				animator.SetInteger("State", (int)state);
				yield return new WaitForSeconds(0.3f);
				for (int i = 0; i < 8; i++)
				{
					bossArm[2].transform.localScale += new Vector3(0f, 1f, 0f);
					yield return null;
				}
				yield return new WaitForSeconds(0.2f);
				state = STAGE3.IDLE;
				animator.SetInteger("State", (int)state);
				for (int i = 0; i < 8; i++)
				{
					bossArm[2].transform.localScale += new Vector3(0f, -1f, 0f);
					yield return null;
				}
				bossArm[2].GetComponent<TweenRotation>().enabled = true;
				yield return new WaitForSeconds(1f);
				if (realBossArm[2].transform.localPosition.x <= -6f)
				{
					Destroy(bossArm[2]);
					bossArm[2] = null;
				}
			}
			else if (bossArm[3] != null)
			{
				yield return new WaitForSeconds(0.5f);
				bossArm[3].GetComponent<TweenRotation>().enabled = false;
				for (int i = 0; i < 50; i++)
				{
					bossArm[3].transform.eulerAngles += new Vector3(0f, 0f, 2f);
					yield return null;
				}
				yield return new WaitForSeconds(0.5f);
				state = STAGE3.ATTCK;
				animator.SetInteger("State", (int)state);
				yield return new WaitForSeconds(0.3f);
				for (int i = 0; i < 8; i++)
				{
					bossArm[3].transform.localScale += new Vector3(0f, 1f, 0f);
					yield return null;
				}
				yield return new WaitForSeconds(0.2f);
				state = STAGE3.IDLE;
				animator.SetInteger("State", (int)state);
				for (int i = 0; i < 8; i++)
				{
					bossArm[3].transform.localScale += new Vector3(0f, -1f, 0f);
					yield return null;
				}
				bossArm[3].GetComponent<TweenRotation>().enabled = true;
				yield return new WaitForSeconds(1f);
				if (realBossArm[3].transform.localPosition.x <= -6f)
				{
					Destroy(bossArm[3]);
					bossArm[3] = null;
				}
			}
			else if (bossArm[4] != null)
			{
				yield return new WaitForSeconds(0.5f);
				bossArm[4].GetComponent<TweenRotation>().enabled = false;
				for (int i = 0; i < 50; i++)
				{
					bossArm[4].transform.eulerAngles += new Vector3(0f, 0f, 2f);
					yield return null;
				}
				yield return new WaitForSeconds(0.5f);
				state = STAGE3.ATTCK;
				animator.SetInteger("State", (int)state);
				yield return new WaitForSeconds(0.3f);
				for (int i = 0; i < 10; i++)
				{
					bossArm[4].transform.localScale += new Vector3(0f, 1f, 0f);
					yield return null;
				}
				state = STAGE3.IDLE;
				animator.SetInteger("State", (int)state);
				yield return new WaitForSeconds(0.2f);
				for (int i = 0; i < 10; i++)
				{
					bossArm[4].transform.localScale += new Vector3(0f, -1f, 0f);
					yield return null;
				}
				bossArm[4].GetComponent<TweenRotation>().enabled = true;
				yield return new WaitForSeconds(1f);
				if (realBossArm[4].transform.localPosition.x <= -6f)
				{
					Destroy(bossArm[4]);
					bossArm[4] = null;
				}
			}
			else if (bossArm[5] != null)
			{
				yield return new WaitForSeconds(0.5f);
				bossArm[5].GetComponent<TweenRotation>().enabled = false;
				for (int i = 0; i < 50; i++)
				{
					bossArm[5].transform.eulerAngles += new Vector3(0f, 0f, 1.5f);
					yield return null;
				}
				yield return new WaitForSeconds(0.5f);
				state = STAGE3.ATTCK;
				animator.SetInteger("State", (int)state);
				yield return new WaitForSeconds(0.3f);
				for (int i = 0; i < 20; i++)
				{
					bossArm[5].transform.localScale += new Vector3(0f, 0.5f, 0f);
					yield return null;
				}
				state = STAGE3.IDLE;
				animator.SetInteger("State", (int)state);
				yield return new WaitForSeconds(0.2f);
				for (int i = 0; i < 20; i++)
				{
					bossArm[5].transform.localScale += new Vector3(0f, -0.5f, 0f);
					yield return null;
				}
				bossArm[5].GetComponent<TweenRotation>().enabled = true;
				yield return new WaitForSeconds(1f);
				if (realBossArm[5].transform.localPosition.x <= -6f)
				{
					Destroy(bossArm[5]);
					bossArm[5] = null;
				}
			}
			// Reset after every arm attack, so the next pass returns to dropping shots.
			idleCount = 0;
			StartCoroutine(Attck());
		}
		else
		{
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(Attck());
		}
	}

	private IEnumerator DieProcess(float shakeTime, float shakeSense)
	{
		// Accumulates frame time until shakeTime is reached. With (0.5, 0.1) the camera jitters
		// for about half a second by up to 0.1 units on x and y.
		float deltaTime = 0f;
		while (deltaTime < shakeTime)
		{
			deltaTime += Time.deltaTime;
			// Snaps the camera back to (0, 0, -10) before each new offset, so offsets never add
			// up. This also means the camera's home position is taken to be fixed.
			Camera.main.transform.position = new Vector3(0f, 0f, -10f);
			Vector3 pos = Vector3.zero;
			pos.x = Random.Range(-shakeSense, shakeSense);
			pos.y = Random.Range(-shakeSense, shakeSense);
			Camera.main.transform.position += pos;
			yield return new WaitForEndOfFrame();
			// Restores the home position after the offset frame has rendered, leaving no offset
			// behind when the loop ends.
			Camera.main.transform.position = new Vector3(0f, 0f, -10f);
		}
	}

	/// <summary>
	/// Update sets the IDLE animator state once and clears bossAttck.
	/// </summary>
	private void BossAttck()
	{
		bossAttck = true;
	}

	private void IdleCount()
	{
		// Once this has run six times since the last reset, Attck's next pass starts an arm
		// attack.
		idleCount++;
	}
}
