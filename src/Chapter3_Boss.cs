/*
 * Runs a boss fight as a chain of Attck coroutine passes, each of which starts a fresh Attck at
 * its end. While idleCount is 5 or less, a pass drops one meteor. From 6 up, a pass runs an arm
 * attack with the first remaining entry of bossArm and then sets idleCount back to 0. Once
 * bossArm[5] is null, the next pass plays the death sequence, saves progress to PlayerPrefs, shows
 * the win object and destroys the boss. The Animator's integer "State" mirrors the state field,
 * and Update returns it to IDLE whenever bossAttck has been set.
 */
using UnityEngine;
using System.Collections;

public class Chapter3_Boss : MonoBehaviour
{

    public GameObject bossShot;
    public GameObject player;
    /// <summary>
    /// Arm objects used in index order 0 to 5; an entry becomes null when its arm is destroyed. It
    /// needs at least six entries, and a null bossArm[5] ends the fight.
    /// </summary>
    public GameObject[] bossArm;
    /// <summary>
    /// Parallel to bossArm by index: the local position of realBossArm[i] decides whether
    /// bossArm[i] is destroyed after its attack, so it also needs at least six entries.
    /// </summary>
    public GameObject[] realBossArm;
    /// <summary>
    /// Written to the Animator as an int each time it changes; IDLE, ATTCK and DIE are the values
    /// set here.
    /// </summary>
    private STAGE3 state;
    private Animator animator;
    /// <summary>
    /// Set by BossAttck and cleared by the next Update, in the same frame that Update puts the
    /// animation back to IDLE.
    /// </summary>
    private bool bossAttck;
    public GameObject next;
    public GameObject win;
    public GameObject hited;

    public GameObject bossDie;

    public AudioClip bossDieSound;
    public AudioClip meteo_SE;

    public float smooth = 2.0f; 

    Vector3 Size;

    /// <summary>
    /// Chooses the pass type in Attck: 0 to 5 means a meteor and 6 or more an arm attack. Only
    /// IdleCount raises it, and only the end of an arm pass sets it back to 0.
    /// </summary>
    private int idleCount;
    public int bossPattern;

    public float shotAngle;
    public float shotAngleRate;
    public float shotSpeed;

    void Start()
    {
        animator = GetComponent<Animator>();

        // Start begins the single chain of Attck passes; starting Attck anywhere else as well
        // would run two chains side by side.
        state = STAGE3.IDLE;
        animator.SetInteger("State", (int)state);
        StartCoroutine(Attck());
    }

    void Update()
    {
        //보스가 총을 쏠 때만
        if (bossAttck)
        {
            // Forces IDLE regardless of which state Attck last set, so a BossAttck call during the
            // death sequence would also replace DIE with IDLE.
            state = STAGE3.IDLE;
            animator.SetInteger("State", (int)state);
            bossAttck = false;
        }
    }

    /// <summary>
    /// One pass of the fight. Each branch but the death branch ends by starting a new Attck;
    /// StartCoroutine does not wait for it, so the current pass ends right after and only one chain
    /// is active. The bossArm[5] check comes first, so death takes priority over any idleCount, and
    /// Unity's overloaded == also treats an arm destroyed elsewhere as null.
    /// </summary>
    IEnumerator Attck()
    {
       

        // 보스 죽이기
        if (bossArm[5] == null)
        {
            // Timeline from here: 0.5 s to the DIE animation, 0.5 s more to the explosion and
            // sound, then 1.5 s to Exp, the score and the win screen, about 2.5 s in all.
            DestroyZone.instance.setState = 1;

            yield return new WaitForSeconds(0.5f);

            state = STAGE3.DIE;
            animator.SetInteger("State", (int)state);

            yield return new WaitForSeconds(0.5f);
            GameObject boomObjB = Instantiate(bossDie) as GameObject;
            boomObjB.transform.position = gameObject.transform.position;

            // PlayerPrefs.GetInt returns 0 for a missing key, so sound effects stay off until SE
            // has been saved as 1; the same check guards every sound in this class.
            if (PlayerPrefs.GetInt("SE") == 1) {AudioSource.PlayClipAtPoint(bossDieSound, Vector3.zero);}

            yield return new WaitForSeconds(1.5f);
            DestroyZone.instance.Exp();
            GameObject.Find("Suppoter_Panel/SuppoterPos1").GetComponent<Collider>().enabled = false;
            // The shown score is ten times _score, e.g. a _score of 37 is shown as 370.
            DestroyZone.instance.winScore.text = "" + (DestroyZone.instance._score * 10);

            #region 스테이지 체크
            // FindGameObjectWithTag returns a single object, so only the first Enemy found is
            // destroyed and any others remain.
            if (GameObject.FindGameObjectWithTag("Enemy"))
            {
                Destroy(GameObject.FindGameObjectWithTag("Enemy"));
            }

            // Stage 9 and above count as the chapter's last stage: clearing it saves the chapter
            // and resets the saved Stage to 0, but only when the chapter is beyond the saved one,
            // so replaying an older chapter changes nothing.
            if (DestroyZone.instance._stage >= 9)
            {
                // 챕터 체크
                if (DestroyZone.instance._chapter > PlayerPrefs.GetInt("Chapter"))
                {
                    PlayerPrefs.SetInt("Chapter", DestroyZone.instance._chapter);
                    PlayerPrefs.SetInt("Stage", 0);
                }
            }
            else
            {
                // The saved Stage only advances when the cleared stage is the newest unlocked one,
                // e.g. clearing stage 3 with a saved Stage of 3 stores 4, while replaying stage 2
                // later leaves it at 4.
                if (DestroyZone.instance._stage == PlayerPrefs.GetInt("Stage"))
                {
                    PlayerPrefs.SetInt("Stage", DestroyZone.instance._stage + 1);
                }
            }
            #endregion

            Debug.Log(PlayerPrefs.GetInt("Stage"));
            // Turns off the player's PlayerMove component and the supporter collider before the
            // win object is shown.
            GameObject.Find("Player_BS").GetComponent<PlayerMove>().enabled = false;
           GameObject.Find("SuppoterPos1").GetComponent<BoxCollider>().enabled = false;
            win.SetActive(true);
            // Destroying the boss also stops the coroutines running on it, this one included, so
            // no further Attck pass starts.
            Destroy(gameObject);
        }

        else
        {
            // 몸체 공격
            if (idleCount <= 5)
            {
				// While idleCount stays 0, every meteor pass starts another 0.5 s shake. Passes
				// come about every 0.3 s, so shakes can overlap until IdleCount raises the count.
				if(idleCount == 0){
					StartCoroutine(DieProcess(.5f, .1f));
					}
                yield return new WaitForSeconds(0.3f);

                // 운석 공격
                int ran = UnityEngine.Random.Range(0, 5);

                // Random.Range with int bounds excludes the max, so ran is 0 to 4. Values 0, 2 and
                // 4 drop the meteor at the player's current x (3 chances in 5), 1 drops it at x -1
                // and 3 at x 1, all from height 5.
                float playerPos = player.transform.position.x;

                if (ran == 0)
                {
                    if (PlayerPrefs.GetInt("SE") == 1) {AudioSource.PlayClipAtPoint(meteo_SE, Vector3.zero, 1);}
                    GameObject boomObj = Instantiate(bossShot) as GameObject;

                    boomObj.transform.position = new Vector3(playerPos, 5, 0);
                }

                else if (ran == 1)
                {
                    if (PlayerPrefs.GetInt("SE") == 1) {AudioSource.PlayClipAtPoint(meteo_SE, Vector3.zero, 1);}
                    GameObject boomObj = Instantiate(bossShot) as GameObject;

                    boomObj.transform.position = new Vector3(-1, 5, 0);
                }

                else if (ran == 2)
                {
                    if (PlayerPrefs.GetInt("SE") == 1) {AudioSource.PlayClipAtPoint(meteo_SE, Vector3.zero, 1);}
                    GameObject boomObj = Instantiate(bossShot) as GameObject;

                    boomObj.transform.position = new Vector3(playerPos, 5, 0);
                }

                else if (ran == 3)
                {
                    if (PlayerPrefs.GetInt("SE") == 1) {AudioSource.PlayClipAtPoint(meteo_SE, Vector3.zero, 1);}
                    GameObject boomObj = Instantiate(bossShot) as GameObject;

                    boomObj.transform.position = new Vector3(1, 5, 0);
                }

                else if (ran == 4)
                {
                    if (PlayerPrefs.GetInt("SE") == 1) {AudioSource.PlayClipAtPoint(meteo_SE, Vector3.zero, 1);}
                    GameObject boomObj = Instantiate(bossShot) as GameObject;

                    boomObj.transform.position = new Vector3(playerPos, 5, 0);
                }

                // Starts the next pass without waiting for it; this pass then ends, so a meteor
                // falls about every 0.3 s until idleCount passes 5.
                StartCoroutine(Attck());
            }

            else if (idleCount >= 6)
            {
                // 팔 파괴
                // 팔 1번
                if (bossArm[0] != null)
                {
                    // Arm attack steps: TweenRotation is disabled while the arm turns 2 degrees a
                    // frame for 55 frames (110 degrees). The boss then switches to ATTCK, the
                    // arm's y scale grows by 1 a frame for 8 frames, the boss goes back to IDLE,
                    // the scale shrinks by the same steps, and TweenRotation is enabled again.
                    yield return new WaitForSeconds(0.5f);
                    bossArm[0].GetComponent<TweenRotation>().enabled = false;

                    //팔 올리기
                    for (int i = 0; i < 55; i++)
                    {
                        bossArm[0].transform.eulerAngles += new Vector3(0, 0, 2);
                        yield return null;
                    }

                    yield return new WaitForSeconds(0.5f);

                    state = STAGE3.ATTCK;
                    animator.SetInteger("State", (int)state);

                    //팔 펴기
                    yield return new WaitForSeconds(0.3f);
                    for (int i = 0; i < 8; i++)
                    {
                        // Scale and rotation steps are per frame, not per second, so their speed
                        // depends on frame rate; equal up and down steps bring the y scale back to
                        // its starting value.
                        bossArm[0].transform.localScale = bossArm[0].transform.localScale + new Vector3(0, 1, 0);
                        yield return null;
                    }

                    //대기
                    yield return new WaitForSeconds(0.2f);
                    state = STAGE3.IDLE;
                    animator.SetInteger("State", (int)state);

                    for (int i = 0; i < 8; i++)
                    {
                        bossArm[0].transform.localScale = bossArm[0].transform.localScale + new Vector3(0, -1, 0);
                        yield return null;
                    }

                    bossArm[0].GetComponent<TweenRotation>().enabled = true;

                    yield return new WaitForSeconds(1);

                    // The arm is only removed once its real counterpart is at local y -6 or below;
                    // otherwise it stays, and a later arm pass uses the same arm again.
                    if (realBossArm[0].transform.localPosition.y <= -6f)
                    {
                        Destroy(bossArm[0]);
                        bossArm[0] = null;
                    }
                }

                // 팔 2번
                else if (bossArm[1] != null)
                {
                    // Same steps and values as arm 0, turning 110 degrees in all.
                    yield return new WaitForSeconds(0.5f);
                    bossArm[1].GetComponent<TweenRotation>().enabled = false;

                    //팔 올리기
                    for (int i = 0; i < 55; i++)
                    {
                        bossArm[1].transform.eulerAngles += new Vector3(0, 0, 2);
                        yield return null;
                    }

                    yield return new WaitForSeconds(0.5f);

                    state = STAGE3.ATTCK;
                    animator.SetInteger("State", (int)state);

                    //팔 펴기
                    yield return new WaitForSeconds(0.3f);
                    for (int i = 0; i < 8; i++)
                    {
                        bossArm[1].transform.localScale = bossArm[1].transform.localScale + new Vector3(0, 1, 0);
                        yield return null;
                    }

                    //대기
                    yield return new WaitForSeconds(0.2f);
                    state = STAGE3.IDLE;
                    animator.SetInteger("State", (int)state);

                    for (int i = 0; i < 8; i++)
                    {
                        bossArm[1].transform.localScale = bossArm[1].transform.localScale + new Vector3(0, -1, 0);
                        yield return null;
                    }

                    bossArm[1].GetComponent<TweenRotation>().enabled = true;

                    yield return new WaitForSeconds(1);

                    if (realBossArm[1].transform.localPosition.y <= -6f)
                    {
                        Destroy(bossArm[1]);
                        bossArm[1] = null;
                    }
                }

                // 팔 3번
                else if (bossArm[2] != null)
                {
                    // Differs from arms 0 and 1 in turning for 50 frames (100 degrees) and in
                    // testing the real arm's local x instead of y against -6.
                    yield return new WaitForSeconds(0.5f);
                    bossArm[2].GetComponent<TweenRotation>().enabled = false;

                    //팔 올리기
                    for (int i = 0; i < 50; i++)
                    {
                        bossArm[2].transform.eulerAngles += new Vector3(0, 0, 2);
                        yield return null;
                    }

                    yield return new WaitForSeconds(0.5f);

                    state = STAGE3.ATTCK;
                    animator.SetInteger("State", (int)state);

                    //팔 펴기
                    yield return new WaitForSeconds(0.3f);
                    for (int i = 0; i < 8; i++)
                    {
                        bossArm[2].transform.localScale = bossArm[2].transform.localScale + new Vector3(0, 1, 0);
                        yield return null;
                    }

                    //대기
                    yield return new WaitForSeconds(0.2f);
                    state = STAGE3.IDLE;
                    animator.SetInteger("State", (int)state);

                    for (int i = 0; i < 8; i++)
                    {
                        bossArm[2].transform.localScale = bossArm[2].transform.localScale + new Vector3(0, -1, 0);
                        yield return null;
                    }

                    bossArm[2].GetComponent<TweenRotation>().enabled = true;

                    yield return new WaitForSeconds(1);

                    if (realBossArm[2].transform.localPosition.x <= -6f)
                    {
                        Destroy(bossArm[2]);
                        bossArm[2] = null;
                    }
                }

                // 팔 4번
                else if (bossArm[3] != null)
                {
                    // Same steps and values as arm 2.
                    yield return new WaitForSeconds(0.5f);
                    bossArm[3].GetComponent<TweenRotation>().enabled = false;

                    //팔 올리기
                    for (int i = 0; i < 50; i++)
                    {
                        bossArm[3].transform.eulerAngles += new Vector3(0, 0, 2);
                        yield return null;
                    }

                    yield return new WaitForSeconds(0.5f);

                    state = STAGE3.ATTCK;
                    animator.SetInteger("State", (int)state);

                    //팔 펴기
                    yield return new WaitForSeconds(0.3f);
                    for (int i = 0; i < 8; i++)
                    {
                        bossArm[3].transform.localScale = bossArm[3].transform.localScale + new Vector3(0, 1, 0);
                        yield return null;
                    }

                    //대기
                    yield return new WaitForSeconds(0.2f);
                    state = STAGE3.IDLE;
                    animator.SetInteger("State", (int)state);

                    for (int i = 0; i < 8; i++)
                    {
                        bossArm[3].transform.localScale = bossArm[3].transform.localScale + new Vector3(0, -1, 0);
                        yield return null;
                    }

                    bossArm[3].GetComponent<TweenRotation>().enabled = true;

                    yield return new WaitForSeconds(1);

                    if (realBossArm[3].transform.localPosition.x <= -6f)
                    {
                        Destroy(bossArm[3]);
                        bossArm[3] = null;
                    }
                }

                // 팔 5번
                else if (bossArm[4] != null)
                {
                    // Stretches for 10 frames instead of 8, a y scale change of 10, and sets IDLE
                    // right after the stretch, before the 0.2 s wait instead of after it.
                    yield return new WaitForSeconds(0.5f);
                    bossArm[4].GetComponent<TweenRotation>().enabled = false;

                    //팔 올리기
                    for (int i = 0; i < 50; i++)
                    {
                        bossArm[4].transform.eulerAngles += new Vector3(0, 0, 2);
                        yield return null;
                    }

                    yield return new WaitForSeconds(0.5f);

                    state = STAGE3.ATTCK;
                    animator.SetInteger("State", (int)state);

                    //팔 펴기
                    yield return new WaitForSeconds(0.3f);
                    for (int i = 0; i < 10; i++)
                    {
                        bossArm[4].transform.localScale = bossArm[4].transform.localScale + new Vector3(0, 1, 0);
                        yield return null;
                    }

                    //대기
                    state = STAGE3.IDLE;
                    animator.SetInteger("State", (int)state);

                    yield return new WaitForSeconds(0.2f);

                    for (int i = 0; i < 10; i++)
                    {
                        bossArm[4].transform.localScale = bossArm[4].transform.localScale + new Vector3(0, -1, 0);
                        yield return null;
                    }

                    bossArm[4].GetComponent<TweenRotation>().enabled = true;

                    yield return new WaitForSeconds(1);

                    if (realBossArm[4].transform.localPosition.x <= -6f)
                    {
                        Destroy(bossArm[4]);
                        bossArm[4] = null;
                    }
                }

                // 팔 6번
                else if (bossArm[5] != null)
                {
                    // Turns 1.5 degrees a frame for 50 frames (75 degrees) and stretches 0.5 a
                    // frame for 20 frames, still a y scale change of 10. Destroying this arm makes
                    // the next pass run the death branch.
                    yield return new WaitForSeconds(0.5f);
                    bossArm[5].GetComponent<TweenRotation>().enabled = false;

                    //팔 올리기
                    for (int i = 0; i < 50; i++)
                    {
                        bossArm[5].transform.eulerAngles += new Vector3(0, 0, 1.5f);
                        yield return null;
                    }
                    yield return new WaitForSeconds(0.5f);

                    state = STAGE3.ATTCK;
                    animator.SetInteger("State", (int)state);

                    //팔 펴기
                    yield return new WaitForSeconds(0.3f);
                    for (int i = 0; i < 20; i++)
                    {
                        bossArm[5].transform.localScale = bossArm[5].transform.localScale + new Vector3(0, 0.5f, 0);
                        yield return null;
                    }

                    //대기
                    state = STAGE3.IDLE;
                    animator.SetInteger("State", (int)state);

                    yield return new WaitForSeconds(0.2f);

                    for (int i = 0; i < 20; i++)
                    {
                        bossArm[5].transform.localScale = bossArm[5].transform.localScale + new Vector3(0, -0.5f, 0);
                        yield return null;
                    }

                    bossArm[5].GetComponent<TweenRotation>().enabled = true;

                    yield return new WaitForSeconds(1);

                    if (realBossArm[5].transform.localPosition.x <= -6f)
                    {
                        Destroy(bossArm[5]);
                        bossArm[5] = null;
                    }
                }
                // Reached after every arm pass, whether or not an arm was destroyed, so the meteor
                // phase always starts over at 0, with its camera shake.
                idleCount = 0;
                StartCoroutine(Attck());
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
                StartCoroutine(Attck());
            }
        }
    }
	/// <summary>
	/// Shakes the camera for shakeTime seconds by offsetting it up to shakeSense on x and y around
	/// the fixed point (0, 0, -10), with a new offset each frame. Elapsed time is summed from
	/// Time.deltaTime, so (.5, .1) shakes for about 0.5 s by at most 0.1 units. The camera is reset
	/// before and after each offset, so any other camera position is replaced by (0, 0, -10).
	/// </summary>
	IEnumerator DieProcess(float shakeTime, float shakeSense)
    {
        float deltaTime = 0f;

        while (deltaTime < shakeTime)
        {
            deltaTime += Time.deltaTime;

            Camera.main.transform.position = new Vector3(0, 0, -10);

            Vector3 pos = Vector3.zero;
            pos.x = UnityEngine.Random.Range(-shakeSense, shakeSense);
            pos.y = UnityEngine.Random.Range(-shakeSense, shakeSense);
            Camera.main.transform.position += pos;

            // Waiting for the end of the frame lets the offset frame render before the camera is
            // reset.
            yield return new WaitForEndOfFrame();

            Camera.main.transform.position = new Vector3(0, 0, -10);
        }

    }
    /// <summary>
    /// Has no callers here. It may be used as an animation event. Update then sets IDLE once and
    /// clears bossAttck, so later ATTCK and DIE states set in Attck stand.
    /// </summary>
    void BossAttck()
    {
        bossAttck = true;
    }

    /// <summary>
    /// Raises the count that moves Attck from meteors to an arm attack; starting from 0, six calls
    /// bring it to 6.
    /// </summary>
    void IdleCount()
    {
        idleCount++;
    }
}
