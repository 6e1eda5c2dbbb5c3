/*
 * Tracks the defending wall's points for one stage and decides its outcome, saving progress in
 * PlayerPrefs. Awake sets the singleton and the maximum points, and Start reads the stage number,
 * chapter and sound settings. Each frame, Update redraws the HP bar and checks for defeat when the
 * points reach zero, then checks for victory once the "EnemyEnd(Clone)" object drops to y <= -5.
 * setState is 0 while playing, 1 after a win and 2 after a loss, so each outcome shuts out the
 * other. OnTriggerEnter2D removes a point for every monster or red boss shot that reaches the
 * zone, and shakes the wall through WallShake.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;

public class DestroyZone : MonoBehaviour
{
    //배너뷰 객체
    BannerView bannerView;

    public float _defencePoint = 5f;
    float adTime;

    public float cur_defencePoint;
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

    public bool continueGame;
    public GameObject continuePop;

    public int setState = 0;


    private static DestroyZone _instance = null;
    public static DestroyZone instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;

        // Integer division leaves only whole tens of the saved level: Level 23 gives 23 / 10 = 2,
        // so the wall gets 7 points.
        _defencePoint = 5 + PlayerPrefs.GetInt("Level") / 10;

        cur_defencePoint = _defencePoint;

        win.SetActive(false);
        lose.SetActive(false);
        isLose = false;

        // GameObject.Find returns only active objects, so the Continue popup must be active when
        // the scene loads; it is hidden right after being found.
        continuePop = GameObject.Find("Continue");
        continuePop.SetActive(false);
    }

    void Start()
    {
        // Takes the single character at index 7 of the scene name as the stage, so only stages 0
        // to 9 can be read: "Tutor1_1" gives '1', so stage 1. A non-digit there makes Convert
        // throw.
        _stage = Convert.ToInt32(Application.loadedLevelName[7].ToString());

        if (PlayerPrefs.GetInt("Chapter") < 1)
        {
            PlayerPrefs.SetInt("Chapter", 1);
        }

        // The run's score starts at zero; Update reads it back every frame and shows it multiplied
        // by 10.
        PlayerPrefs.SetInt("Score", 0);

        // CurrentChapter is written in InGameButtonManager.Awake, and Awake calls run before Start
        // in the same scene load.
        _chapter = PlayerPrefs.GetInt("CurrentChapter");
        
        if (PlayerPrefs.GetInt("SE") == 1)
        {
            win.GetComponent<AudioSource>().enabled = true;
            lose.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            win.GetComponent<AudioSource>().enabled = false;
            lose.GetComponent<AudioSource>().enabled = false;
        }
        if (PlayerPrefs.GetInt("BGM") == 1)
        {
            GameObject.Find("BG_daygrass").GetComponent<AudioSource>().enabled = true;

            // The same background track is kept at volume 0.3 for chapters after the first and at
            // full volume in chapter 1.
            if (_chapter > 1)
                GameObject.Find("BG_daygrass").GetComponent<AudioSource>().volume = 0.3f;
            else
                GameObject.Find("BG_daygrass").GetComponent<AudioSource>().volume = 1f;
        }
        else
            GameObject.Find("BG_daygrass").GetComponent<AudioSource>().enabled = false;

        wall = GameObject.Find("wall").transform;
        setState = 0;
    }

    void Update()
    {
        
        // The bar's fill is the ratio of remaining points to the maximum, for example 3 of 7 gives
        // about 0.43. Points can drop below zero, so the defeat check uses <= 0.
        _score = PlayerPrefs.GetInt("Score", 0);

        //Hp 설정
        hpBar.fillAmount = cur_defencePoint / _defencePoint;


        // This branch runs on every frame while the points are at or below zero and no win has
        // been recorded. Without continueGame it keeps time frozen, keeps the popup shown and puts
        // the wall back at rest, undoing any offset left by a shake.
        if (setState != 1 && cur_defencePoint <= 0)
        {
            loseScore.text = "" + _score * 10;
            GameObject.Find("Player_BS").GetComponent<PlayerMove>().playerPause = true;

            // 실패시 컨티뉴 유무 확인 팝업 생성
            if (!continueGame)
            {
                Time.timeScale = 0;
                continuePop.SetActive(true);
                wall.position = new Vector3(0, -4.2f, 0);
            }
           
            // Continue 팝업에서 Retry시 실행 X
            if (continueGame)
            {
                // setState 2 blocks the win check below. The branch still runs again on each
                // frame, so every frame removes one more Boss, Enemy and Boss_Shot object, one per
                // tag.
                setState = 2;
                #region destroy Enemy
                if (GameObject.FindGameObjectWithTag("Boss"))
                    Destroy(GameObject.FindGameObjectWithTag("Boss"));
				
                lose.SetActive(true);
                isLose = true;
                GameObject.Find("Suppoter_Panel/SuppoterPos1").GetComponent<Collider>().enabled = false;

                if (GameObject.FindGameObjectWithTag("Enemy"))
                    Destroy(GameObject.FindGameObjectWithTag("Enemy"));

                if (GameObject.FindGameObjectWithTag("Boss_Shot"))
                    Destroy(GameObject.FindGameObjectWithTag("Boss_Shot"));
				        #endregion

                loseScore.text = "" + _score * 10;
				    
			    }
		}

        	// No end marker in the scene means the stage has not been cleared yet.
        	if (GameObject.Find("EnemyEnd(Clone)") == null) return;

			// The win branch also repeats every frame while the marker stays below -5. It writes
			// the same state each time, apart from the guarded Exp call.
			if (GameObject.Find("EnemyEnd(Clone)").transform.localPosition.y <= -5f& setState != 2)
			{
          if (setState == 0) Exp(); // once: the marker may stay below -5 for several frames

          setState = 1;
		        win.SetActive(true);
		        GameObject.Find("Suppoter_Panel/SuppoterPos1").GetComponent<Collider>().enabled = false;
		        winScore.text = "" + _score * 10;
				
				if (GameObject.FindGameObjectWithTag("Enemy"))
                    Destroy(GameObject.FindGameObjectWithTag("Enemy"));

				// Stage 9 ends a chapter. It unlocks the next chapter only when this one is beyond
				// the saved one, and resets the saved stage.
				if(_stage >= 9)
				{
					if (_chapter > PlayerPrefs.GetInt("Chapter"))
					{
						PlayerPrefs.SetInt("Chapter", _chapter);
						PlayerPrefs.SetInt("Stage", 0);
					}
				}
				else if(_stage == PlayerPrefs.GetInt("Stage"))
				{
                    // The saved stage moves forward only when the furthest stage is cleared. If
                    // Stage is saved as 4, clearing stage 4 stores 5, and on the next frame 4 !=
                    // 5, so it does not move again. Replaying stage 2 stores nothing. Clearing
                    // "Tutor1_1" writes back the same value.
                    if (Application.loadedLevelName != "Tutor1_1")
                        PlayerPrefs.SetInt("Stage", _stage + 1);
                    else
                        PlayerPrefs.SetInt("Stage", _stage);
				}
				
		}


    }

    /// <summary>
    /// Adds experience to the saved EXP float, looked up by chapter and stage. For example, chapter
    /// 2 stage 5 adds 10 and chapter 4 stage 9 adds 25. Stages outside the listed ranges, such as
    /// stage 0 in chapters 1, 2 and 4, and chapters above 4 add nothing.
    /// </summary>
    public void Exp()
    {
        if (_chapter == 1)
        {
            // 장(스테이지 단위) = 할당 경험치
            if (_stage == 1)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 7);
            else if (_stage > 1 & _stage <= 6)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 8);
            else if (_stage > 6 & _stage <= 8)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 9);
            else if (_stage == 9)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 11);
        }
        else if (_chapter == 2)
        {
            if (_stage == 1)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 8);
            else if (_stage > 1 & _stage <= 3)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 9);
            else if (_stage > 3 & _stage <= 6)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 10);
            else if (_stage > 6 & _stage <= 8)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 11);
            else if (_stage == 9)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 13);
        }
        else if (_chapter == 3)
        {
            // In chapter 3 only, stage 0 also earns the stage 1–2 amount of 11.
            if (_stage >= 0 && _stage <= 2)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 11);
            else if (_stage == 3)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 12);
            else if (_stage == 4)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 13);
            else if (_stage == 5)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 14);
            else if (_stage == 6)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 15);
            else if (_stage == 7)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 16);
            else if (_stage == 8)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 17);
            else if (_stage == 9)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 20);
        }
        else if (_chapter == 4)
        {
            if (_stage == 1)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 18);
            else if (_stage > 1 & _stage <= 3)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 19);
            else if (_stage > 3 & _stage <= 5)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 20);
            else if (_stage == 6)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 21);
            else if (_stage == 7)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 22);
            else if (_stage == 8)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 23);
            else if (_stage == 9)
                PlayerPrefs.SetFloat("EXP", PlayerPrefs.GetFloat("EXP") + 25);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        int layer = other.gameObject.layer;

        // Boss shots cost a point only when their sprite is tinted exactly Color.red. Any other
        // object entering the zone, untinted boss shots included, is destroyed without damage,
        // while monsters that do damage are left in place.
        if (layer == LayerMask.NameToLayer("Monster") || (layer == LayerMask.NameToLayer("Boss_Shot") && other.GetComponent<SpriteRenderer>().color == Color.red))
        {
            // A hit on the wall resets the player's combo and hides the combo image.
            PlayerState.instance.combo = 0;
            PlayerState.instance.comboImage.SetActive(false);

            cur_defencePoint--;
            StartCoroutine(WallShake(0.3f, 0.3f));
            hited.SetActive(true);
            hited.GetComponent<TweenColor>().enabled = true;
            // Setting the factor back to 0 restarts the flash from its first colour even if a
            // previous flash is still running.
            hited.GetComponent<TweenColor>().tweenFactor = 0;
            var exe = Instantiate(enteringEffect) as GameObject;
            exe.transform.position = other.gameObject.transform.position;
        }
        else
            Destroy(other.gameObject);

    }
    /// <summary>
    /// Each frame until shakeTime seconds have built up, moves the wall to a random offset of up to
    /// ±shakeSense on both axes around its rest point (0, -4.2, 0), then puts it back after the
    /// frame has been drawn.
    /// </summary>
    IEnumerator WallShake(float shakeTime, float shakeSense)
    {
        float deltaTime = 0;

        while (deltaTime < shakeTime)
        {
            deltaTime += Time.deltaTime;

            wall.position = new Vector3(0, -4.2f, 0);
            Vector3 pos = Vector3.zero;
            pos.x = UnityEngine.Random.Range(-shakeSense, shakeSense);
            pos.y = UnityEngine.Random.Range(-shakeSense, shakeSense);
            wall.position += pos;

            yield return new WaitForEndOfFrame();

            wall.position = new Vector3(0, -4.2f, 0);
        }
    }
}
