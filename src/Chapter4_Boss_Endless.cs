/*
 * Runs a boss fight as a chain of timed attack rounds. Attck picks one pattern from idleCount,
 * bossPattern and BP, plays it by spawning warning marks, splashes and animator states, then
 * restarts itself after 0.1 seconds. bossPattern walks a fixed order of patterns for values 0 to
 * 6. For 7 to 14 it alternates a random pick with the picked pattern, and at 15 it is set to 50.
 * Update watches bossHP and bossPattern; once either ends the fight it stops all coroutines and
 * runs Win once, which shakes the boss, reports the clear and destroys the object. RedAttck and
 * BlueAttck aim beams from the position of the Mark instance, and IdleCount raises the counter
 * that gates each pattern.
 */
using UnityEngine;
using System.Collections;

public class Chapter4_Boss_Endless : MonoBehaviour {

    public GameObject bossShot; // 보스슛
    public GameObject bossShot_R; // 보스의 빨간빔
    public GameObject bossShot_B; //보스의 파란빔
    public GameObject Splash;//보스의 물패턴 거품
    public GameObject player;  // 플레이어
    /// <summary>
    /// Prefab cloned for every warning mark; the patterns spawn copies from it and never move the
    /// prefab itself.
    /// </summary>
    public GameObject mark;  // 플레이어 피격 표시
    /// <summary>
    /// Single mark instance spawned by the red pattern; RedAttck and BlueAttck read its x to pick a
    /// beam angle, and BossAttck destroys it.
    /// </summary>
    public GameObject Mark;  // 플레이어 피격 표시
    /// <summary>
    /// Holds the four marks of the current row, filled from index 0 after the gap mark is dropped,
    /// so it needs at least four slots; Update destroys whatever it holds when the fight ends.
    /// </summary>
    public GameObject[] Mark_Destroy; // 파괴하든 마크

    public GameObject[] bossArm;// 보스의 팔 -> 거품패턴에서 사용할 거임
    public GameObject[] realBossArm;// 보스의 팔 -> 거품패턴에서 사용할 거임(가짜는 안보임!)

    private STAGE4 state; //보스의 상태값
    private Animator animator;
    
    private bool bossAttck;

    public float smooth = 2.0F;

    public AudioClip Splash_SE; // 물튀는 소리
    public AudioClip beam_SE; // 레이저 소리

    //다음스테이지
    public GameObject next;

    // 게임 승리했을때 나오는 이미지
    public GameObject win;

    public GameObject hited;

    // 보스가 죽을때 뜨는 이미지
    public GameObject bossDie;

    private Vector3 Size;

    /// <summary>
    /// Raised by IdleCount and cleared by the patterns; fixed-order patterns start only when it is
    /// exactly 2, and the random phase sets it to 2 so the chosen BP branch runs on the next round.
    /// </summary>
    [HideInInspector]
    public int idleCount; // 대기 패턴 체크

    /// <summary>
    /// Phase counter, raised by one after each finished pattern: 0 and 1 splash row, 2 blue beam, 3
    /// and 4 splash row, 5 red beam, 6 dive, 7 to 15 random phase; 50 marks the fight as over.
    /// </summary>
    [HideInInspector]
    public int bossPattern;  // 현재 패턴 횟수

    /// <summary>
    /// Random pick for the 7 to 15 phase, 1 to 4 from Random.Range(1, 5): 1 and 3 run the splash
    /// row, 2 the blue beam, 4 the dive; 0 makes every BP test false.
    /// </summary>
    [HideInInspector]
    public int BP;  // 이전 패턴 횟수(연속으로 실행되지 않게 하려구)

    /// <summary>
    /// Set to 5 in Start whatever the Inspector holds; each Player-layer trigger takes one, and at
    /// 0 or below Update ends the fight.
    /// </summary>
    public int bossHP;  // 보스 체력

    public float shotAngle;
    public float shotAngleRate;
    public float shotSpeed;

    /// <summary>
    /// Set by Win itself so that Update starts Win only once.
    /// </summary>
    public bool _isWin;

    void Start()
    {
        animator = GetComponent<Animator>();
        state = STAGE4.IDLE;
        animator.SetInteger("State", (int)state);
        bossHP = 5;
        _isWin = false;

        // Attck restarts itself at its end, so this one call keeps the pattern loop running until
        // StopAllCoroutines is called.
        StartCoroutine(Attck());
    }

    void Update()
    {
        if (bossAttck == true)
        {
            state = STAGE4.IDLE; // 보스는 공격하지마
            animator.SetInteger("State", (int)state);
        }
        // Height clamp: any y above 3 snaps the boss back to (0, 3, 0), which resets x as well.
        if (gameObject.transform.position.y > 3)
            gameObject.transform.position = new Vector3(0, 3, 0);

        // Either HP running out or bossPattern reaching 50 ends the fight; bossPattern is forced
        // to 50 so this test stays true on later frames even though bossHP is not touched.
        if (bossHP <= 0 || bossPattern >= 50)
        {
            gameObject.transform.position = new Vector3(0, 3, 0);
            bossPattern = 50;
            // FindGameObjectWithTag returns a single object, so one Boss_Shot is removed per frame
            // while this state lasts.
            if (GameObject.FindGameObjectWithTag("Boss_Shot")) // 슛 씬에 있으면 제거
            {
                Destroy(GameObject.FindGameObjectWithTag("Boss_Shot"));
            }
            //게임 승리 UI 출력
            if(_isWin == false)
            {
                // A pattern still running is stopped and its marks removed, so it cannot
                // overwrite the DIE state or leave marks behind.
                StopAllCoroutines();
                foreach (GameObject m in Mark_Destroy) Destroy(m);
                // Win sets _isWin on its first line, before any yield, so on the next frame this
                // block is already skipped.
                StartCoroutine(Win());
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        int layer = other.gameObject.layer;
        // 부딪힌 대상이 Player인 경우만 대처한다.
        if (layer == LayerMask.NameToLayer("Player"))
        {
            // Each entry of a Player-layer collider costs one HP; leaving and entering again
            // counts again.
            bossHP--;
        }
    }

    /// <summary>
    /// Runs one round, and at most one branch matches. If none does (idleCount not yet 2 in the
    /// fixed phase), the round only waits 0.1 seconds and restarts, so the loop polls until
    /// IdleCount has been called twice. Each restart is a new coroutine started from the end of the
    /// old one.
    /// </summary>
    IEnumerator Attck()
    {
        // First splash pattern, for bossPattern 0 and 1 or when the random phase picked BP 1; &&
        // binds tighter than ||, so the BP test is a separate way in.
        if (idleCount == 2 && bossPattern < 2 || (idleCount >= 2 && BP == 1))
        {
            //보스 패턴 1번
            idleCount = 0;
            yield return new WaitForSeconds(0.3f); // 0.3초 기다린후
            state = STAGE4.HALF; // 보스의 상태를 bossHalf로 해준다.
            animator.SetInteger("State", (int)state);

            // Random.Range with ints excludes the upper bound, so the gap column is one of -2 to
            // 2, the same five x positions the marks use.
            int ran = Random.Range(-2, 3);
            int j = 0;
            for (var i = -2; i < 3; i++)
            {
                GameObject obj = Instantiate(mark) as GameObject;
                obj.transform.position = new Vector3(i, -3.2f, 0);

                // Mark x values are whole numbers held exactly in a float, so this equality finds
                // the gap column; e.g. ran = 1 drops the mark at x = 1 and stores -2, -1, 0 and 2
                // in slots 0 to 3.
                if (obj.transform.position.x == ran)
                {
                    Destroy(obj);
                }
                else
                {
                    Mark_Destroy[j] = obj;
                    j++;
                }

            }
            yield return new WaitForSeconds(1f);

            // Exactly four marks survive the gap, so the splashes go to slots 0 to 3; a stored SE
            // value of 1 turns the sound on.
            for (var i = 0; i < 4; i++)
            {
                if (PlayerPrefs.GetInt("SE") == 1)
                {
                    AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1);
                }
                GameObject obj = Instantiate(Splash) as GameObject;
                obj.transform.position = Mark_Destroy[i].transform.position;
            }

            yield return new WaitForSeconds(1f);

            state = STAGE4.IDLE; // 보스는 공격을 마쳤으니 idle 상태로 바꿔주고
            animator.SetInteger("State", (int)state);

            // Marks are removed and their slots cleared only after the splashes have been up for a
            // second.
            for (var i = 0; i < 4; i++)
            {
                Destroy(Mark_Destroy[i]);
                Mark_Destroy[i] = null;
            }

            bossPattern += 1;
        }
        else if (idleCount == 2 && bossPattern == 2 || (idleCount >= 2 && BP == 2))
        {
            //보스 패턴 2번
            yield return new WaitForSeconds(0.3f); // 0.3초 기다린후
            // Blue beam pattern for bossPattern 2 or BP 2: only animator states change here, and
            // no mark is spawned.
            state = STAGE4.BLUE1;
            animator.SetInteger("State", (int)state);

            yield return new WaitForSeconds(0.5f);
            state = STAGE4.BLUE2;
            animator.SetInteger("State", (int)state);

            yield return new WaitForSeconds(2f);
            // idleCount is cleared only after the 2.8 seconds of waits, so any IdleCount calls
            // made during this pattern are dropped.
            idleCount = 0;
            bossPattern += 1;
        }
        else if (idleCount == 2 && bossPattern > 2 && bossPattern < 5 || (idleCount >= 2 && BP == 3))
        {
            //보스 패턴 1번
            idleCount = 0;
            // Second splash pattern, the same row as the first, for bossPattern 3 and 4 or BP 3;
            // unlike the first it leaves the destroyed marks' references in Mark_Destroy instead
            // of nulling the slots.
            yield return new WaitForSeconds(0.3f); // 0.3초 기다린후
            state = STAGE4.HALF; // 보스의 상태를 bossHalf로 해준다.
            animator.SetInteger("State", (int)state);

            int ran = Random.Range(-2, 3);
            int j = 0;
            for (var i = -2; i < 3; i++)
            {
                GameObject obj = Instantiate(mark) as GameObject;
                obj.transform.position = new Vector3(i, -3.2f, 0);

                if (obj.transform.position.x == ran)
                {
                    Destroy(obj);
                }
                else
                {
                    Mark_Destroy[j] = obj;
                    j++;
                }

            }
            yield return new WaitForSeconds(1f);

            for (var i = 0; i < 4; i++)
            {
                if (PlayerPrefs.GetInt("SE") == 1)
                {
                    AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1);
                }
                GameObject obj = Instantiate(Splash) as GameObject;
                obj.transform.position = Mark_Destroy[i].transform.position;
            }
          
            yield return new WaitForSeconds(1f);

            state = STAGE4.IDLE; // 보스는 공격을 마쳤으니 idle 상태로 바꿔주고
            animator.SetInteger("State", (int)state);

            for (var i = 0; i < 4; i++)
            {
                Destroy(Mark_Destroy[i]);
            }
            idleCount = 0;
            bossPattern += 1;
        }
        else if (idleCount == 2 && bossPattern == 5)
        {
            //보스 패턴 2번
            idleCount = 0;
            yield return new WaitForSeconds(0.3f); // 0.3초 기다린후
            // Red beam pattern, only for bossPattern 5; it has no BP test, so the random phase
            // never repeats it. The one mark is kept in Mark so RedAttck can aim at its column and
            // BossAttck can remove it.
            int ran = Random.Range(-2, 3);
            Mark = Instantiate(mark) as GameObject;
            Mark.transform.position = new Vector3(ran, -3.2f, 0);

            yield return new WaitForSeconds(0.5f);
            state = STAGE4.RED1;
            animator.SetInteger("State", (int)state);
            idleCount = 0;
            bossPattern += 1;
        }
        else if (idleCount == 2 && bossPattern == 6 || (idleCount >= 2 && BP == 4))
        {
            //보스 패턴 5번
            idleCount = 0;
            int j = 0;
            int y = 0;


            // Dive pattern for bossPattern 6 or BP 4: six rows of marks, each with one gap, and
            // the gap moves one column per row.
            int dir = Random.Range(0, 2); // 어디로 돌지 한번만 구해주기 
            //0이 왼쪽, 1이 오른쪽
            state = STAGE4.DIVE;
            animator.SetInteger("State", (int)state);
            yield return new WaitForSeconds(1f);

            ///// 첫번째 줄 ////

            int ran = Random.Range(-2, 3);

            // 첫번째 줄
            // 첫번째 줄에서 나온 제외번호에서 -1이나 1을 더하거나 빼준다.

            for (var i = -2; i < 3; i++)
            {
                GameObject obj = Instantiate(mark) as GameObject;
                // y counts finished rows, so the rows sit at 1.8, 0.8, -0.2, -1.2, -2.2 and -3.2.
                obj.transform.position = new Vector3(i, 1.8f - y, 0);

                if (obj.transform.position.x == ran)
                {
                    Destroy(obj);
                }
                else
                {
                    Mark_Destroy[j] = obj;
                    j++;
                }

            }
            // Each row shows its marks for 0.5 seconds, then splashes, then holds 0.3 seconds
            // before the marks are cleared.
            yield return new WaitForSeconds(0.5f);
            for (var i = 0; i < 4; i++)
            {
                if (PlayerPrefs.GetInt("SE") == 1)
                {
                    AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1);
                }
                GameObject obj = Instantiate(Splash) as GameObject;
                obj.transform.position = Mark_Destroy[i].transform.position;
            }
            yield return new WaitForSeconds(0.3f);

            // 첫번째 줄
            for (var i = 0; i < 4; i++)
            {
                Destroy(Mark_Destroy[i]);
                Mark_Destroy[i] = null;
            }

            ///// 두번째 줄 ////
            y += 1;
            // j restarts at 0 so each row refills Mark_Destroy from slot 0.
            j = 0;

            // The gap moves in direction dir and bounces at the edges: from -2 it goes to -1 and
            // turns right, from 2 to 1 and turns left. E.g. ran = 1, dir = 1 gives gaps 1, 2, 1,
            // 0, -1, -2 over the six rows.
            if (ran == -2)
            {
                ran += 1;
                dir = 1;
            }
            else if (ran == 2)
            {
                ran -= 1;
                dir = 0;
            }
            else if (dir == 0)  // 왼쪽으로
            {
                ran -= 1;
            }
            else               // 오른쪽으로
            {
                ran += 1;
            }

            for (var i = -2; i < 3; i++)
            {
                GameObject obj = Instantiate(mark) as GameObject;
                obj.transform.position = new Vector3(i, 1.8f - y, 0);

                if (obj.transform.position.x == ran)
                {
                    Destroy(obj);
                }
                else
                {
                    Mark_Destroy[j] = obj;
                    j++;
                }

            }
            yield return new WaitForSeconds(0.5f);
            for (var i = 0; i < 4; i++)
            {
                if (PlayerPrefs.GetInt("SE") == 1)
                {
                    AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1);
                }
                GameObject obj = Instantiate(Splash) as GameObject;
                obj.transform.position = Mark_Destroy[i].transform.position;
            }
            yield return new WaitForSeconds(0.3f);

            // 두번째 줄
            for (var i = 0; i < 4; i++)
            {
                Destroy(Mark_Destroy[i]);
            }

            ///// 세번째 줄 ////
            y += 1;
            j = 0;

            if (ran == -2)
            {
                ran += 1;
                dir = 1;
            }
            else if (ran == 2)
            {
                ran -= 1;
                dir = 0;
            }
            else if (dir == 0)  // 왼쪽으로
            {
                ran -= 1;
            }
            else               // 오른쪽으로
            {
                ran += 1;
            }

            for (var i = -2; i < 3; i++)
            {
                GameObject obj = Instantiate(mark) as GameObject;
                obj.transform.position = new Vector3(i, 1.8f - y, 0);

                if (obj.transform.position.x == ran)
                {
                    Destroy(obj);
                }
                else
                {
                    Mark_Destroy[j] = obj;
                    j++;
                }
            }
            yield return new WaitForSeconds(0.5f);
            for (var i = 0; i < 4; i++)
            {
                if (PlayerPrefs.GetInt("SE") == 1)
                {
                    AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1);
                }
                GameObject obj = Instantiate(Splash) as GameObject;
                obj.transform.position = Mark_Destroy[i].transform.position;
            }
            yield return new WaitForSeconds(0.3f);

            // 세번째 줄
            for (var i = 0; i < 4; i++)
            {
                Destroy(Mark_Destroy[i]);
            }

            ///// 네번째 줄 ////
            y += 1;
            j = 0;

            if (ran == -2)
            {
                ran += 1;
                dir = 1;
            }
            else if (ran == 2)
            {
                ran -= 1;
                dir = 0;
            }
            else if (dir == 0)  // 왼쪽으로
            {
                ran -= 1;
            }
            else               // 오른쪽으로
            {
                ran += 1;
            }
            for (var i = -2; i < 3; i++)
            {
                GameObject obj = Instantiate(mark) as GameObject;
                obj.transform.position = new Vector3(i, 1.8f - y, 0);

                if (obj.transform.position.x == ran)
                {
                    Destroy(obj);
                }
                else
                {
                    Mark_Destroy[j] = obj;
                    j++;
                }
            }
            yield return new WaitForSeconds(0.5f);
            for (var i = 0; i < 4; i++)
            {
                if (PlayerPrefs.GetInt("SE") == 1)
                {
                    AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1);
                }
                GameObject obj = Instantiate(Splash) as GameObject;
                obj.transform.position = Mark_Destroy[i].transform.position;
            }
            yield return new WaitForSeconds(0.3f);

            // 네번째 줄
            for (var i = 0; i < 4; i++)
            {
                Destroy(Mark_Destroy[i]);
            }

            ///// 다섯번째 줄 ////
            y += 1;
            j = 0;

            if (ran == -2)
            {
                ran += 1;
                dir = 1;
            }
            else if (ran == 2)
            {
                ran -= 1;
                dir = 0;
            }
            else if (dir == 0)  // 왼쪽으로
            {
                ran -= 1;
            }
            else               // 오른쪽으로
            {
                ran += 1;
            }
            for (var i = -2; i < 3; i++)
            {
                GameObject obj = Instantiate(mark) as GameObject;
                obj.transform.position = new Vector3(i, 1.8f - y, 0);

                if (obj.transform.position.x == ran)
                {
                    Destroy(obj);
                }
                else
                {
                    Mark_Destroy[j] = obj;
                    j++;
                }
            }
            yield return new WaitForSeconds(0.5f);
            for (var i = 0; i < 4; i++)
            {
                if (PlayerPrefs.GetInt("SE") == 1)
                {
                    AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1);
                }
                GameObject obj = Instantiate(Splash) as GameObject;
                obj.transform.position = Mark_Destroy[i].transform.position;
            }
            yield return new WaitForSeconds(0.3f);

            // 다섯번째 줄
            for (var i = 0; i < 4; i++)
            {
                Destroy(Mark_Destroy[i]);
            }

            ///// 여섯번째 줄 ////
            y += 1;
            j = 0;

            if (ran == -2)
            {
                ran += 1;
                dir = 1;
            }
            else if (ran == 2)
            {
                ran -= 1;
                dir = 0;
            }
            else if (dir == 0)  // 왼쪽으로
            {
                ran -= 1;
            }
            else               // 오른쪽으로
            {
                ran += 1;
            }
            for (var i = -2; i < 3; i++)
            {
                GameObject obj = Instantiate(mark) as GameObject;
                obj.transform.position = new Vector3(i, 1.8f - y, 0);

                if (obj.transform.position.x == ran)
                {
                    Destroy(obj);
                }
                else
                {
                    Mark_Destroy[j] = obj;
                    j++;
                }
            }
            yield return new WaitForSeconds(0.5f);
            for (var i = 0; i < 4; i++)
            {
                if (PlayerPrefs.GetInt("SE") == 1)
                {
                    AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1);
                }
                GameObject obj = Instantiate(Splash) as GameObject;
                obj.transform.position = Mark_Destroy[i].transform.position;
            }
            yield return new WaitForSeconds(0.3f);

            // 여섯번째 줄
            for (var i = 0; i < 4; i++)
            {
                Destroy(Mark_Destroy[i]);
            }
            y = 0;
            j = 0;

            // The whole dive takes about 5.8 seconds: 1 second before the first row plus six rows
            // of 0.8 seconds.
            state = STAGE4.IDLE;
            animator.SetInteger("State", (int)state);
            idleCount = 0;
            bossPattern += 1;
        }
        else if (bossPattern >= 7 && bossPattern <= 15)
        {
            // Random phase: this branch has no idleCount test, so it runs right after each
            // finished pattern. It picks BP and sets idleCount to 2 so the next round runs that BP
            // branch, which then adds one to bossPattern. Picks at 7 to 14 give eight random
            // patterns.
            yield return new WaitForSeconds(0.3f);
            BP = Random.Range(1, 5);
            yield return new WaitForSeconds(0.5f);// 쉬는시간(대기시간)
            idleCount = 2;
            // At 15 the fight ends: BP 0 closes every BP branch, and bossPattern 50 makes Update
            // start Win.
            if (bossPattern == 15)
            {
                BP = 0;
                bossPattern = 50;
                StopAllCoroutines();
            }
                
        }

        yield return new WaitForSeconds(0.1f);
        StartCoroutine(Attck());
    }

    /// <summary>
    /// Shakes the boss around (0, 3, 0) for half a second of frame time, with offsets up to 1 in x
    /// and y. After each frame's end it puts the boss back, so the shake never drifts.
    /// </summary>
    IEnumerator Win()
    {
        _isWin = true;

        gameObject.transform.position = new Vector3(0, 3, 0);
        float deltaTime = 0f;

        state = STAGE4.DIE;
        animator.SetInteger("State", (int)state);

        while (deltaTime < 0.5f)
        {
            deltaTime += Time.deltaTime;
            gameObject.transform.position = new Vector3(0, 3, 0);
            Vector3 pos = Vector3.zero;
            pos.x = Random.Range(-1f, 1f);
            pos.y = Random.Range(-1f, 1f);
            gameObject.transform.position += pos;

            yield return new WaitForEndOfFrame();
            gameObject.transform.position = new Vector3(0, 3, 0);
        }
        yield return new WaitForSeconds(3f);

        // Exp and the BossClear count on the object named Monster_normal run only after the shake
        // and the 3-second wait; destroying the boss comes last.
        DestroyZone_Endless.instance.Exp();
        GameObject.Find("Monster_normal").GetComponent<RandomEnemy_Endless>().BossClear++;
        Destroy(gameObject);
    }

    /// <summary>
    /// Shakes the main camera for shakeTime seconds. Each frame it adds a random offset within plus
    /// or minus shakeSense in x and y to the fixed position (0, 0, -10), then puts the camera back
    /// after the frame ends, so it finishes exactly there.
    /// </summary>
    IEnumerator DieProcess(float shakeTime, float shakeSense)
    {
        float deltaTime = 0.0f;
        while (deltaTime < shakeTime)
        {
            deltaTime += Time.deltaTime;
            Camera.main.transform.position = new Vector3(0f, 0f, -10f);
            Vector3 pos = Vector3.zero;
            pos.x = Random.Range(-shakeSense, shakeSense);
            pos.y = Random.Range(-shakeSense, shakeSense);
            Camera.main.transform.position += pos;

            yield return new WaitForEndOfFrame();
            Camera.main.transform.position = new Vector3(0f, 0f, -10f);
        }
    }

    /// <summary>
    /// Turns on the red beam and rotates it about z toward Mark's column: -2 gives -15, -1 gives
    /// -7, 0 gives 1, 1 gives 10 and 2 gives 17 degrees. Mark must still exist; any other x keeps
    /// the previous angle.
    /// </summary>
    public void RedAttck()
    {
        if (PlayerPrefs.GetInt("SE") == 1 && PlayerPrefs.GetInt("SE") == 1)
        { 
            AudioSource.PlayClipAtPoint(beam_SE, Vector3.zero, 1);
        }
        bossShot_R.SetActive(true);

        if (Mark.transform.position.x == -2)
        {
            bossShot_R.transform.eulerAngles = new Vector3(0, 0, -15);
        }
        else if (Mark.transform.position.x == -1)
        {
            bossShot_R.transform.eulerAngles = new Vector3(0, 0, -7);
        }
        else if (Mark.transform.position.x == 0)
        {
            bossShot_R.transform.eulerAngles = new Vector3(0, 0, 1);
        }
        else if (Mark.transform.position.x == 1)
        {
            bossShot_R.transform.eulerAngles = new Vector3(0, 0, 10);
        }
        else if (Mark.transform.position.x == 2)
        {
            bossShot_R.transform.eulerAngles = new Vector3(0, 0, 17);
        }
        bossShot_R.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Uses the same column-to-angle table as RedAttck except that 1 gives 9 degrees; with no Mark
    /// the beam is switched on, but neither its angle nor its scale is set.
    /// </summary>
    public void BlueAttck()
    {
        bossShot_B.SetActive(true);
        // After a red pattern its end event has destroyed Mark; the beam then keeps its last aim.
        if (Mark == null) return;
        if (Mark.transform.position.x == -2)
        {
            bossShot_B.transform.eulerAngles = new Vector3(0, 0, -15);
        }
        else if (Mark.transform.position.x == -1)
        {
            bossShot_B.transform.eulerAngles = new Vector3(0, 0, -7);
        }
        else if (Mark.transform.position.x == 0)
        {
            bossShot_B.transform.eulerAngles = new Vector3(0, 0, 1);
        }
        else if (Mark.transform.position.x == 1)
        {
            bossShot_B.transform.eulerAngles = new Vector3(0, 0, 9);
        }
        else if (Mark.transform.position.x == 2)
        {
            bossShot_B.transform.eulerAngles = new Vector3(0, 0, 17);
        }
        bossShot_B.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Only the red beam is hidden here; bossShot_B is left as it is.
    /// </summary>
    void BossAttck()  // 애니메이션 끝날시에 호출
    {
        Destroy(Mark);
        bossShot_R.SetActive(false);
        state = STAGE4.IDLE; // 보스는 공격을 마쳤으니 idle 상태로 바꿔주고
        animator.SetInteger("State", (int)state);
    }

    public void Idle()
    {
        state = STAGE4.IDLE; // 보스는 공격을 마쳤으니 idle 상태로 바꿔주고
        animator.SetInteger("State", (int)state);
    }

    /// <summary>
    /// Each call moves the loop toward its next attack, because the fixed-order patterns in Attck
    /// wait for a count of exactly 2.
    /// </summary>
    void IdleCount()
    {
        idleCount++;
    }

}
