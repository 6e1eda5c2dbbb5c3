/*
 * Runs the lobby screen. Awake turns stored EXP into a level and a progress bar. Start clamps the
 * saved progress keys and fills the profile labels, and Update maps the scroll panel's x position
 * to one of five tab states every frame. Button handlers open the world map and the chapter stage
 * lists, run the draw, bag and gold popups, and page the MerList card grid. Progress, gold, bag
 * size and card slots live in PlayerPrefs, and the premium currency lives in Soomla's
 * StoreInventory. Popups are keyed by their label text: Pop_Y branches on the exact string, a paid
 * draw goes on to PickUpCard and ViewCard, and Shop_Y stores the drawn card.
 */
using System;
using System.Text;
using Soomla;
using Soomla.Store;
using UnityEngine;
using Random = UnityEngine.Random;


/// <summary>
/// Scene references are assigned in the inspector. Most handlers dereference them without checks,
/// so every array must be at least as long as the indexes used below: 10 for blink, 3 for
/// fixedUIPopUp, 2 for fixedUIArrow, and openChapter entries for ChapterButton and ChapterDark.
/// </summary>
public class MainUIButton : MonoBehaviour
{
    /// <summary>
    /// The integer values are passed straight to the animator's "State" parameter. The two negative
    /// values belong to the tabs reached when the scroll panel moves to positive x: SHOP at x of
    /// 850 or more, RUNE near 450.
    /// </summary>
    public enum IconState
    {
        IconState_SHOP = -2,
        IconState_RUNE = -1,
        IconState_LOBBY = 0,
        IconState_MER = 1,
        IconState_DOC = 2
    }

    public bool isCost;

    public GameObject lobbyMap;
    public GameObject marker;
    public GameObject startButton;
    /// <summary>
    /// Update reads this scroll view's local x position every frame to decide which tab is current.
    /// Start also sets the clip region of its UIPanel.
    /// </summary>
    public UIScrollView springPanel;
    public GameObject mainPanel;
    /// <summary>
    /// Main_StartButton disables these arrow colliders while the world map is open, and
    /// WorldMap_ESC re-enables them. The card popups and ViewCard also disable them through
    /// GetComponent&lt;BoxCollider2D&gt;, so each entry must carry a BoxCollider2D.
    /// </summary>
    public Collider2D[] fixedUIArrow;
    /// <summary>
    /// Only the first three entries are used. Their colliders are turned off while the world map is
    /// open and back on when it closes.
    /// </summary>
    public GameObject[] fixedUIPopUp;

    //Collider Fade
    public GameObject[] backCollider;

    //World Map
    public GameObject mapBox;
    public GameObject worldMap;
    /// <summary>
    /// Chapter darkening overlays, indexed by chapter minus one. Main_StartButton hides the first
    /// openChapter of them so that unlocked chapters appear lit.
    /// </summary>
    public GameObject[] ChapterDark;
    /// <summary>
    /// Main_StartButton enables only the tween at index CurrentChapter minus one, and only for
    /// CurrentChapter values 1 to 4.
    /// </summary>
    public TweenColor[] ChapterImage;

    //Chapter
    public GameObject Chapter;
    /// <summary>
    /// Rebuilt from worldMap's children in Start and in each ChapterN handler, then fully disabled.
    /// Main_StartButton and Chapter_ESC re-enable just the first openChapter entries, so the order
    /// of the children decides which chapters open.
    /// </summary>
    public Collider2D[] ChapterButton;
    public UILabel chapterInfo;
    /// <summary>
    /// It is 0 while no chapter panel is shown (after Chapter_ESC) and 1 to 8 after the matching
    /// ChapterN handler runs.
    /// </summary>
    public int chapterNumber;
    public GameObject fade;
    /// <summary>
    /// Stage entries of the chapter panel. A hidden sprite plus an enabled collider marks a stage
    /// as selectable, and Chapter_ESC restores the sprite and disables the collider on all 10 of
    /// them.
    /// </summary>
    public GameObject[] blink;


    //Enforce
    public GameObject equipBox;
    public GameObject inchantBox;

    //Animator
    public IconState _state;
    /// <summary>
    /// Receives the IconState value as the integer parameter "State" on every frame that the panel
    /// sits inside one of the tab bands.
    /// </summary>
    public Animator _animator;


    //LobbyButton
    public GameObject popUp;
    public UILabel popUp_Label;
    public GameObject popCard;
    public GameObject Mer_C;
    public GameObject cardEffect;
    public GameObject mainArrow_L;
    public GameObject mainArrow_R;
    public AudioClip frog;
    public AudioClip mapBoxSound;
    public AudioClip cardEffectSound;

    public GameObject gridPage;
    public Collider2D[] gridButton;
    public GameObject RanCard;
    public GameObject shopFade;
    public GameObject[] merCard;
    public GameObject[] merList;
    public UILabel BagNO;
    public UIAtlas cardAtlas;
    /// <summary>
    /// Index of the mercenary card page currently shown. Each page is 8 consecutive MerList.merCard
    /// entries, and the pages run from 0 to the stored ExpandBag value.
    /// </summary>
    private int merBag;

    /// <summary>
    /// The draw tier chosen in Pop_Y (1 for 500 gold, 2 for 5000 gold, 3 for three units of the
    /// store currency). ViewCard reads it after the delayed Invoke and resets it to 0.
    /// </summary>
    private int Grade = 0;

    //Profile
    private int bestScore;
    private int score;
    /// <summary>
    /// A copy of the "Chapter" pref taken at the end of Start, after clamping to 1..4. It bounds
    /// how many chapter buttons get re-enabled.
    /// </summary>
    private int openChapter;
    public UILabel[] nameLable;
    public UILabel level;
    public UILabel mainLevel;

    public UILabel bestScoreText;
    public UILabel collect;
    public UILabel totalGold;
    public UILabel defanceText;
    public UILabel gamePlayed;

    public UILabel currentGold;
    public UILabel currentSquid;

    public UILabel goldPopText;
    public UISprite levelBar;

    public GameObject cashPop;
    public GameObject goldPop;
    public GameObject setupPop;

    /// <summary>
    /// Set by the slot scan in Pop_Y: true when at least one merCard slot within the current bag
    /// capacity is empty.
    /// </summary>
    public bool popY;

    /// <summary>
    /// Assigned in Awake. If several instances wake up, the last one to run Awake is the one that
    /// stays exposed.
    /// </summary>
    private static MainUIButton _instance = null;

    public static MainUIButton instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// The EXP thresholds are cumulative. A level band runs from the previous threshold up to, but
    /// not including, the next one, and the bar fill is the share of that band already earned. For
    /// example, EXP 30 falls in the band from 24 to 42, giving Level 3 and a fill of (30 - 24) /
    /// 18, about 0.33. Awake runs before Start, so Start already sees the Level written here.
    /// </summary>
    void Awake()
    {
        _instance = this;

        // A missing EXP key reads as 0, which lands here: Level 1 and an empty bar.
        if (PlayerPrefs.GetFloat("EXP") < 10)
        {
            PlayerPrefs.SetInt("Level", 1);
            levelBar.fillAmount = PlayerPrefs.GetFloat("EXP") / 10;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 24)
        {
            PlayerPrefs.SetInt("Level", 2);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 10) / 14;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 42)
        {
            PlayerPrefs.SetInt("Level", 3);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 24) / 18;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 64)
        {
            PlayerPrefs.SetInt("Level", 4);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 42) / 22;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 90)
        {
            PlayerPrefs.SetInt("Level", 5);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 64) / 26;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 120)
        {
            PlayerPrefs.SetInt("Level", 6);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 90) / 30;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 154)
        {
            PlayerPrefs.SetInt("Level", 7);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 120) / 34;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 192)
        {
            PlayerPrefs.SetInt("Level", 8);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 154) / 38;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 234)
        {
            PlayerPrefs.SetInt("Level", 9);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 192) / 42;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 280)
        {
            PlayerPrefs.SetInt("Level", 10);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 234) / 46;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 330)
        {
            PlayerPrefs.SetInt("Level", 11);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 280) / 50;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 384)
        {
            PlayerPrefs.SetInt("Level", 12);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 330) / 54;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 442)
        {
            PlayerPrefs.SetInt("Level", 13);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 384) / 58;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 504)
        {
            PlayerPrefs.SetInt("Level", 14);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 442) / 62;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 574)
        {
            // The band widths grow by 4 per level from 10 up to 62 at level 14. From here on the
            // widths are the fixed values written in each branch, such as 70, 84 and 97.
            PlayerPrefs.SetInt("Level", 15);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 504) / 70;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 658)
        {
            PlayerPrefs.SetInt("Level", 16);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 574) / 84;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 755)
        {
            PlayerPrefs.SetInt("Level", 17);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 658) / 97;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 865)
        {
            PlayerPrefs.SetInt("Level", 18);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 755) / 110;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 989)
        {
            PlayerPrefs.SetInt("Level", 19);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 865) / 124;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 1126)
        {
            PlayerPrefs.SetInt("Level", 20);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 989) / 137;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 1277)
        {
            PlayerPrefs.SetInt("Level", 21);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 1126) / 151;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 1442)
        {
            PlayerPrefs.SetInt("Level", 22);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 1277) / 165;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 1620)
        {
            PlayerPrefs.SetInt("Level", 23);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 1442) / 178;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 1811)
        {
            PlayerPrefs.SetInt("Level", 24);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 1620) / 191;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 2016)
        {
            PlayerPrefs.SetInt("Level", 25);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 1811) / 205;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 2235)
        {
            PlayerPrefs.SetInt("Level", 26);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 2016) / 219;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 2467)
        {
            PlayerPrefs.SetInt("Level", 27);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 2235) / 232;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 2715)
        {
            PlayerPrefs.SetInt("Level", 28);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 2467) / 248;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 2979)
        {
            PlayerPrefs.SetInt("Level", 29);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 2715) / 264;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 3259)
        {
            PlayerPrefs.SetInt("Level", 30);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 2979) / 280;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 3555)
        {
            PlayerPrefs.SetInt("Level", 31);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 3259) / 296;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 3867)
        {
            PlayerPrefs.SetInt("Level", 32);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 3555) / 312;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 4195)
        {
            PlayerPrefs.SetInt("Level", 33);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 3867) / 328;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 4539)
        {
            PlayerPrefs.SetInt("Level", 34);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 4195) / 344;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 4899)
        {
            PlayerPrefs.SetInt("Level", 35);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 4539) / 360;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 5277)
        {
            PlayerPrefs.SetInt("Level", 36);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 4899) / 378;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 5669)
        {
            PlayerPrefs.SetInt("Level", 37);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 5277) / 392;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 6122)
        {
            PlayerPrefs.SetInt("Level", 38);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 5669) / 453;
        }
        else if (PlayerPrefs.GetFloat("EXP") < 6637)
        {
            PlayerPrefs.SetInt("Level", 39);
            levelBar.fillAmount = (PlayerPrefs.GetFloat("EXP") - 6122) / 515;
        }
        else if (PlayerPrefs.GetFloat("EXP") >= 6637)
        {
            // EXP at or above the last threshold caps the level at 40 with a full bar, so no
            // further band is computed.
            PlayerPrefs.SetInt("Level", 40);
            levelBar.fillAmount = 1.0f;
        }
    }

    /// <summary>
    /// Normalises the saved progress before anything reads it. "Chapter" is forced into 1..4, and
    /// "Level", "CurrentChapter" and "Stage" are raised to at least 1. A fresh install, where every
    /// key reads 0, therefore starts at chapter 1, stage 1.
    /// </summary>
    void Start()
    {
        if (PlayerPrefs.GetInt("Chapter") < 1)
        {
            PlayerPrefs.SetInt("Chapter", 1);
        }
        else if (PlayerPrefs.GetInt("Chapter") > 4)
        {
            PlayerPrefs.SetInt("Chapter", 4);
        }

        if (PlayerPrefs.GetInt("Level") < 1)
        {
            PlayerPrefs.SetInt("Level", 1);
        }
        
        if (PlayerPrefs.GetInt("CurrentChapter") < 1)
        {
            PlayerPrefs.SetInt("CurrentChapter", 1);
        }
        if (PlayerPrefs.GetInt("Stage") < 1)
        {
            PlayerPrefs.SetInt("Stage", 1);
        }

        // The clip region is centred on the panel origin and 450 by 800 units in size, set through
        // the NGUI UIPanel attached to the scroll view.
        springPanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(0.0f, 0.0f, 450.0f, 800.0f);

        // A zero scale on every axis hides the world map without deactivating it, so its colliders
        // can still be collected below with GetComponentsInChildren.
        worldMap.transform.localScale = new Vector3(0, 0, 0);

        // Every stage entry starts unselectable. The ChapterN handlers enable the ones that are
        // unlocked, so blink must hold at least 10 objects.
        for (int i = 0; i < 10; i++)
        {
            blink[i].GetComponentInChildren<Collider2D>().enabled = false;
        }

        Chapter.SetActive(false);



        #region Profile

        // UserName is stored as Base64 of UTF-8 bytes and decoded here for both name labels.
        // Convert.FromBase64String throws FormatException on text that is not valid Base64, and
        // the rest of Start would then not run.
        string temp = Encoding.UTF8.GetString(Convert.FromBase64String(PlayerPrefs.GetString("UserName")));
        nameLable[0].text = temp;
        nameLable[1].text = temp;

        level.text = string.Empty + PlayerPrefs.GetInt("Level");
        mainLevel.text = string.Empty + PlayerPrefs.GetInt("Level");
        bestScore = PlayerPrefs.GetInt("BestScore");
        score = PlayerPrefs.GetInt("Score");
        // The stored best score is raised to the last run's score when that score is higher, and
        // written back, so BestScore never stays below Score after Start.
        if (score > bestScore)
        {
            bestScore = score;
            PlayerPrefs.SetInt("BestScore", bestScore);
        }
        // The displayed best score is the stored value times ten. For example, a stored 37 shows
        // as ": 370".
        bestScoreText.text = ": " + (bestScore * 10);
        collect.text = string.Empty + PlayerPrefs.GetInt("Collect");
        totalGold.text = string.Empty + PlayerPrefs.GetInt("TotalGold");
        defanceText.text = string.Empty + PlayerPrefs.GetInt("DefancePoint");
        gamePlayed.text = string.Empty + PlayerPrefs.GetInt("GamePlayed");
        #endregion
        // GetComponentsInChildren without includeInactive skips colliders on inactive children.
        // Only buttons active at Start are toggled later by the popup handlers.
        gridButton = gridPage.GetComponentsInChildren<Collider2D>();

        // Chapter buttons start disabled even though the world map is hidden. Main_StartButton
        // re-enables the unlocked ones when the map opens.
        ChapterButton = worldMap.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D ButtonEnable in ChapterButton)
            ButtonEnable.enabled = false;


        PlayerPrefs.GetInt("ExpandBag", 0);
        // Read after the clamp above, so openChapter is between 1 and 4.
        openChapter = PlayerPrefs.GetInt("Chapter");
    }

    /// <summary>
    /// Refreshes the currency labels every frame and derives the current tab from the scroll
    /// panel's x position. Positions between the five bands change nothing, so the previous state,
    /// marker and button scale stay in place while the panel moves.
    /// </summary>
    void Update()
    {
        // PlayerPrefs values are reread every frame, so gold spent or earned by any handler shows
        // up on the next frame without explicit refreshes.
        collect.text = string.Empty + PlayerPrefs.GetInt("Collect");
        currentGold.text = string.Empty + PlayerPrefs.GetInt("CurrentGold");
		// The balance shown is that of the first currency registered in StoreInfo. The same
		// currency is charged by the draw that costs three units in Pop_Y.
		currentSquid.text = string.Empty + StoreInventory.GetItemBalance(StoreInfo.Currencies[0].ItemId);
		// 현재 재화 출력
		

        //UI 상태값에 따른 레이아웃 설정
        if (springPanel.transform.localPosition.x >= 850)
        {
            // At x of 850 or more the SHOP tab is active and the marker moves to the leftmost of
            // the five x positions (-56). The marker x values -56, -28.5, 0, 28 and 57 line up
            // with SHOP, RUNE, LOBBY, MER and DOC.
            _state = IconState.IconState_SHOP;
            _animator.SetInteger("State", (int) _state);
            marker.transform.localPosition = new Vector3(-56, -386, 0);
            // Outside the lobby the start button's y scale is forced to 0, which collapses it, and
            // its tween is rewound. When the lobby band is reached again the tween replays from
            // its start.
            startButton.transform.localScale = new Vector3(70, 0, 0);
            startButton.GetComponent<TweenScale>().tweenFactor = 0.0f;
        }
        else if (springPanel.transform.localPosition.x < 460 && springPanel.transform.localPosition.x > 440)
        {
            // The RUNE band is 440 < x < 460, a 20-unit window around one page width from the
            // lobby.
            _state = IconState.IconState_RUNE;
            _animator.SetInteger("State", (int) _state);
            marker.transform.localPosition = new Vector3(-28.5f, -386, 0);
            startButton.transform.localScale = new Vector3(70, 0, 0);
            startButton.GetComponent<TweenScale>().tweenFactor = 0.0f;
        }
        else if (springPanel.transform.localPosition.x < 10 && springPanel.transform.localPosition.x > -10)
        {
            // Lobby band: -10 < x < 10. Only here is the start button's tween enabled, so it can
            // grow back from the collapsed scale set in the other bands.
            _state = IconState.IconState_LOBBY;
            _animator.SetInteger("State", (int) _state);
            marker.transform.localPosition = new Vector3(0, -386, 0);
            startButton.GetComponent<TweenScale>().enabled = true;
        }
        else if (springPanel.transform.localPosition.x < -440 && springPanel.transform.localPosition.x > -460)
        {
            // The MER band mirrors the RUNE band on the negative side: -460 < x < -440.
            _state = IconState.IconState_MER;
            _animator.SetInteger("State", (int) _state);
            marker.transform.localPosition = new Vector3(28, -386, 0);
            startButton.transform.localScale = new Vector3(70, 0, 0);
            startButton.GetComponent<TweenScale>().tweenFactor = 0.0f;
        }
        else if (springPanel.transform.localPosition.x <= -850)
        {
            // At x of -850 or less the DOC tab is active, mirroring the SHOP band.
            _state = IconState.IconState_DOC;
            _animator.SetInteger("State", (int) _state);
            marker.transform.localPosition = new Vector3(57, -386, 0);
            startButton.transform.localScale = new Vector3(70, 0, 0);
            startButton.GetComponent<TweenScale>().tweenFactor = 0.0f;
        }
    }

    /// <summary>
    /// Opens the world map over the lobby. It hides the lobby map and turns off the panel, the
    /// arrows and the fixed popup colliders, so only the map takes input. It then unlocks the
    /// chapter buttons allowed by progress and the endless-mode button when the "MUHAN" pref is 1.
    /// WorldMap_ESC undoes the lobby part.
    /// </summary>
    public void Main_StartButton()
    {
        // Sound effects play only when the "SE" pref is exactly 1. A missing key reads 0, which
        // means silent.
        if (PlayerPrefs.GetInt("SE") == 1)
        {
            AudioSource.PlayClipAtPoint(mapBoxSound, Vector3.zero, 1.0f);
        }
        #region world Map Open

        // These steps are undone one for one by WorldMap_ESC, so any new element disabled here
        // needs a matching re-enable there.
        mapBox.SetActive(true);
        mainPanel.collider2D.enabled = false;
        lobbyMap.SetActive(false);
        fixedUIArrow[0].enabled = false;
        fixedUIArrow[1].enabled = false;
        fixedUIPopUp[0].GetComponent<Collider2D>().enabled = false;
        fixedUIPopUp[1].GetComponent<Collider2D>().enabled = false;
        fixedUIPopUp[2].GetComponent<Collider2D>().enabled = false;
        #endregion
        
        // In the tutorial scene only the first chapter is unlocked, whatever the stored progress
        // says.
        if (Application.loadedLevelName == "Tutorial_Ui")
        {
            ChapterButton[0].GetComponent<Collider2D>().enabled = true;
            ChapterDark[0].SetActive(false);
        }
        else
        {
            // Unlocks chapters 1 through openChapter by index. With openChapter 3, buttons and
            // dark overlays 0, 1 and 2 change and the rest stay locked.
            for (int i = 0; i < openChapter; i++)
            {
                ChapterButton[i].enabled = true;
                ChapterDark[i].SetActive(false);
                
            }
            // Lights up the tween of the chapter the player is currently on. For CurrentChapter 2,
            // ChapterImage[1] is enabled. Values outside 1..4 match no iteration, so no tween is
            // enabled.
            if (PlayerPrefs.GetInt("CurrentChapter") != 0)
            {
                for (int i = 1; i < 5; i++)
                {
                    if (PlayerPrefs.GetInt("CurrentChapter") == i)
                    {
                        ChapterImage[i-1].enabled = true;
                    }
                }
            } 
        }
        
        Debug.Log(Chapter4_Boss.EndlessOpen);
        if (PlayerPrefs.GetInt("MUHAN") == 1)
        {
            // GameObject.Find only returns active objects, so "muhanmode_0" must be active in the
            // scene when the map opens. Setting the color to opaque white gives the sprite its
            // full colour.
            GameObject.Find("muhanmode_0").GetComponent<Collider2D>().enabled = true;
            GameObject.Find("muhanmode_0").GetComponent<SpriteRenderer>().color = new Vector4(1, 1,1,1);
        }
    }

    #region Chapter Info Swaping

    /// <summary>
    /// Opens the stage list for chapter 1. It blocks the map's collider, shows the chapter panel
    /// and unlocks stage entries from saved progress. It then disables all chapter buttons and
    /// records chapterNumber; Chapter_ESC reverses these steps.
    /// </summary>
    public void Chapter1()
    {
        mapBox.GetComponentInChildren<Collider2D>().enabled = false;
        Chapter.SetActive(true);
        chapterInfo.text = "1";

        // The tutorial scene unlocks only the first stage entry.
        if (Application.loadedLevelName == "Tutorial_Ui")
        {
            blink[0].GetComponentInChildren<UISprite>().enabled = false;
            blink[0].GetComponentInChildren<Collider2D>().enabled = true;
        }
        else
        {
            // Once the saved chapter is past chapter 1, all 9 stage entries of chapter 1 are
            // unlocked. Index 9 of blink stays locked in every branch.
            if (PlayerPrefs.GetInt("Chapter") > 1)
            {
                for (int i = 0; i < 9; i++)
                {
                    blink[i].GetComponentInChildren<UISprite>().enabled = false;
                    blink[i].GetComponentInChildren<Collider2D>().enabled = true;
                }
            }
            else if (PlayerPrefs.GetInt("Chapter") == 1)
            {
                // While chapter 1 is the saved chapter, the first "Stage" entries are unlocked.
                // For example, a stored Stage of 4 unlocks blink[0] to blink[3], and Start
                // guarantees at least one.
                for (int i = 0; i < PlayerPrefs.GetInt("Stage"); i++)
                {
                    blink[i].GetComponentInChildren<UISprite>().enabled = false;
                    blink[i].GetComponentInChildren<Collider2D>().enabled = true;
                }
            }
        }

        // The buttons are collected again before disabling them, so chapter buttons cannot be
        // clicked through the open chapter panel. Chapter_ESC later re-enables the unlocked ones
        // from this refreshed array.
        ChapterButton = worldMap.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D ButtonEnable in ChapterButton)
            ButtonEnable.enabled = false;
        chapterNumber = 1;
    }

    /// <summary>
    /// Same flow as Chapter1 for chapter 2, without a tutorial case.
    /// </summary>
    public void Chapter2()
    {
        mapBox.GetComponentInChildren<Collider2D>().enabled = false;
        Chapter.SetActive(true);
        chapterInfo.text = "2";
        // A saved chapter above 2 means chapter 2 is complete, so all 9 stages unlock. With a
        // saved chapter of 3, for example, this branch runs.
        if (PlayerPrefs.GetInt("Chapter") > 2)
        {
            for (int i = 0; i < 9; i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        else
        {
            // Any saved chapter of 2 or below falls here and unlocks the first "Stage" entries,
            // including the case where chapter 2 has not been reached yet.
            for (int i = 0; i < PlayerPrefs.GetInt("Stage"); i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        // Chapter buttons are cleared as in Chapter1 so that the panel holds input until
        // Chapter_ESC.
        ChapterButton = worldMap.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D ButtonEnable in ChapterButton)
            ButtonEnable.enabled = false;
        chapterNumber = 2;
    }

    /// <summary>
    /// Chapter 3 variant of the same flow: all 9 stages open only when the saved chapter is above
    /// 3.
    /// </summary>
    public void Chapter3()
    {
        mapBox.GetComponentInChildren<Collider2D>().enabled = false;
        Chapter.SetActive(true);
        chapterInfo.text = "3";
        // A saved chapter of 4 (the highest value Start allows) reaches this branch, so chapter 3
        // is fully open then.
        if (PlayerPrefs.GetInt("Chapter") > 3)
        {
            for (int i = 0; i < 9; i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < PlayerPrefs.GetInt("Stage"); i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        ChapterButton = worldMap.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D ButtonEnable in ChapterButton)
            ButtonEnable.enabled = false;
        chapterNumber = 3;
    }

    /// <summary>
    /// Chapter 4 variant. Start clamps "Chapter" to at most 4, so the all-stages branch here runs
    /// only if that pref is raised above 4 after Start.
    /// </summary>
    public void Chapter4()
    {
        mapBox.GetComponentInChildren<Collider2D>().enabled = false;
        Chapter.SetActive(true);
        chapterInfo.text = "4";
        if (PlayerPrefs.GetInt("Chapter") > 4)
        {
            for (int i = 0; i < 9; i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        else
        {
            // With the saved chapter at 4 or below, the first "Stage" entries are unlocked.
            for (int i = 0; i < PlayerPrefs.GetInt("Stage"); i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        ChapterButton = worldMap.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D ButtonEnable in ChapterButton)
            ButtonEnable.enabled = false;
        chapterNumber = 4;
    }

    /// <summary>
    /// Chapter 5 variant of the same flow. Its full-unlock branch requires a saved chapter above 5.
    /// </summary>
    public void Chapter5()
    {
        mapBox.GetComponentInChildren<Collider2D>().enabled = false;
        Chapter.SetActive(true);
        chapterInfo.text = "5";
        if (PlayerPrefs.GetInt("Chapter") > 5)
        {
            for (int i = 0; i < 9; i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < PlayerPrefs.GetInt("Stage"); i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        ChapterButton = worldMap.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D ButtonEnable in ChapterButton)
            ButtonEnable.enabled = false;
        chapterNumber = 5;
    }

    /// <summary>
    /// Chapter 6 variant, with a full unlock when the saved chapter is above 6.
    /// </summary>
    public void Chapter6()
    {
        mapBox.GetComponentInChildren<Collider2D>().enabled = false;
        Chapter.SetActive(true);
        chapterInfo.text = "6";
        if (PlayerPrefs.GetInt("Chapter") > 6)
        {
            for (int i = 0; i < 9; i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < PlayerPrefs.GetInt("Stage"); i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        ChapterButton = worldMap.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D ButtonEnable in ChapterButton)
            ButtonEnable.enabled = false;
        chapterNumber = 6;
    }

    /// <summary>
    /// Chapter 7 variant, with a full unlock when the saved chapter is above 7.
    /// </summary>
    public void Chapter7()
    {
        mapBox.GetComponentInChildren<Collider2D>().enabled = false;
        Chapter.SetActive(true);
        chapterInfo.text = "7";
        if (PlayerPrefs.GetInt("Chapter") > 7)
        {
            for (int i = 0; i < 9; i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < PlayerPrefs.GetInt("Stage"); i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        ChapterButton = worldMap.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D ButtonEnable in ChapterButton)
            ButtonEnable.enabled = false;
        chapterNumber = 7;
    }

    /// <summary>
    /// Chapter 8 variant, with a full unlock when the saved chapter is above 8.
    /// </summary>
    public void Chapter8()
    {
        mapBox.GetComponentInChildren<Collider2D>().enabled = false;
        Chapter.SetActive(true);
        chapterInfo.text = "8";
        if (PlayerPrefs.GetInt("Chapter") > 8)
        {
            for (int i = 0; i < 9; i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < PlayerPrefs.GetInt("Stage"); i++)
            {
                blink[i].GetComponentInChildren<UISprite>().enabled = false;
                blink[i].GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        ChapterButton = worldMap.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D ButtonEnable in ChapterButton)
            ButtonEnable.enabled = false;
        chapterNumber = 8;
    }

    #endregion
    #region World & Chapter Refresh

    /// <summary>
    /// Closes the chapter panel and returns to the world map. Every stage entry goes back to the
    /// locked look, the map colliders come back, and only the unlocked chapter buttons are
    /// re-enabled.
    /// </summary>
    public void Chapter_ESC()
    {
        // Covers all 10 entries, including index 9, which the ChapterN handlers never unlock, so
        // each chapter opens from a uniform locked state.
        for (int i = 0; i < 10; i++)
        {
            blink[i].GetComponentInChildren<Collider2D>().enabled = false;
            blink[i].GetComponentInChildren<UISprite>().enabled = true;
        }
        Chapter.SetActive(false);
        // GetComponentInChildren returns only the first collider found, which re-enables a single
        // collider under worldMap. The loop below handles the chapter buttons themselves.
        worldMap.GetComponentInChildren<Collider2D>().enabled = true;
        mapBox.GetComponentInChildren<Collider2D>().enabled = true;
        // Uses the ChapterButton array refreshed by the last ChapterN call. The first openChapter
        // entries are enabled, matching Main_StartButton.
        for (int i = 0; i < openChapter; i++)
        {
            ChapterButton[i].enabled = true;
        }
        // A chapterNumber of 0 marks that no chapter panel is open.
        chapterNumber = 0;
    }

    /// <summary>
    /// Reverses Main_StartButton: it hides the map again by zero scale and restores the lobby map,
    /// the panel collider, both arrows and the three fixed popups.
    /// </summary>
    public void WorldMap_ESC()
    {
        worldMap.transform.localScale = new Vector3(0, 0, 0);
        mapBox.SetActive(false);
        lobbyMap.SetActive(true);
        mainPanel.collider2D.enabled = true;
        // The arrows are re-enabled through their BoxCollider2D component, so the arrow objects
        // must carry that collider type.
        fixedUIArrow[0].GetComponent<BoxCollider2D>().enabled = true;
        fixedUIArrow[1].GetComponent<BoxCollider2D>().enabled = true;
        fixedUIPopUp[0].GetComponent<Collider2D>().enabled = true;
        fixedUIPopUp[1].GetComponent<Collider2D>().enabled = true;
        fixedUIPopUp[2].GetComponent<Collider2D>().enabled = true;
    }

    #endregion

    public void Card_Delete()
    {
        if (UICursor_Main.instance.GetComponent<UISprite>().atlas == null)
        {
        }
    }

    /// <summary>
    /// Asks to confirm a 500-gold draw. The prompt text written to popUp_Label is also the key that
    /// Pop_Y matches, so it must stay identical to the string compared there.
    /// </summary>
    public void NormalCard()
    {
        // BoxLid is made fully transparent while a popup is open. Pop_ESC, Shop_Y and the closing
        // branches of Pop_Y set its alpha back to 1.
        GameObject.Find("BoxLid").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0);
        popUp.SetActive(true);
        popUp_Label.text = "기본 용병을 뽑으시겠습니까?";

        // Lobby paging arrows are blocked while the popup is up. The grid buttons are disabled
        // later, when Pop_Y runs.
        mainArrow_R.GetComponent<Collider2D>().enabled = false;
        mainArrow_L.GetComponent<Collider2D>().enabled = false;

        fixedUIArrow[0].GetComponent<BoxCollider2D>().enabled = false;
        fixedUIArrow[1].GetComponent<BoxCollider2D>().enabled = false;

        if (PlayerPrefs.GetInt("SE") == 1) AudioSource.PlayClipAtPoint(frog, Vector3.zero);
    }

    /// <summary>
    /// Asks to confirm a 5000-gold draw. The label text is the key Pop_Y uses to pick Grade 2.
    /// </summary>
    public void RareCard()
    {
        GameObject.Find("BoxLid").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0);
        popUp.SetActive(true);
        popUp_Label.text = "좀 더 특별한 용병을 뽑으시겠습니까?";

        mainArrow_R.GetComponent<Collider2D>().enabled = false;
        mainArrow_L.GetComponent<Collider2D>().enabled = false;

        fixedUIArrow[0].GetComponent<BoxCollider2D>().enabled = false;
        fixedUIArrow[1].GetComponent<BoxCollider2D>().enabled = false;


        if (PlayerPrefs.GetInt("SE") == 1) AudioSource.PlayClipAtPoint(frog, Vector3.zero);
    }

    /// <summary>
    /// Asks to confirm the draw paid with three units of the store currency. The label text is the
    /// key Pop_Y uses to pick Grade 3.
    /// </summary>
    public void LegendCard()
    {
        GameObject.Find("BoxLid").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0);
        popUp.SetActive(true);
        popUp_Label.text = "허허억!! 그 귀한 오징어를 구해오신겁니까?";

        mainArrow_R.GetComponent<Collider2D>().enabled = false;
        mainArrow_L.GetComponent<Collider2D>().enabled = false;

        fixedUIArrow[0].GetComponent<BoxCollider2D>().enabled = false;
        fixedUIArrow[1].GetComponent<BoxCollider2D>().enabled = false;

        if (PlayerPrefs.GetInt("SE") == 1) AudioSource.PlayClipAtPoint(frog, Vector3.zero);
    }

    /// <summary>
    /// Dismisses any shop popup without acting. It hides the popup, shows the box lid again and
    /// re-enables the grid buttons and the main arrows.
    /// </summary>
    public void Pop_ESC()
    {
        popUp.SetActive(false);
        GameObject.Find("BoxLid").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);

        foreach (Collider2D gridEnable in gridButton)
            gridEnable.enabled = true;
        mainArrow_R.GetComponent<Collider2D>().enabled = true;
        mainArrow_L.GetComponent<Collider2D>().enabled = true;
    }

    /// <summary>
    /// Handles the popup's Yes button as a state machine keyed on popUp_Label.text. Draw prompts
    /// lead to a slot check, payment and the delayed card reveal. Failure messages close the popup,
    /// and bag expansion moves from question to price to payment. Any edit to a prompt string must
    /// be made in both the writer and the matching comparison here.
    /// </summary>
    public void Pop_Y()
    {
        // The grid is disabled up front. Branches that close the popup turn it back on; branches
        // that only rewrite the text leave it disabled while the popup stays open.
        foreach (Collider2D gridEnable in gridButton)
            gridEnable.enabled = false;

        #region 상점 긍정

        // The full-bag message is listed with the three draw prompts so that a Yes on it repeats
        // the slot check. The popup closes only if the bag is still full.
        if (popUp_Label.text == "기본 용병을 뽑으시겠습니까?"
            || popUp_Label.text == "좀 더 특별한 용병을 뽑으시겠습니까?"
            || popUp_Label.text == "허허억!! 그 귀한 오징어를 구해오신겁니까?"
            || popUp_Label.text == "용병 슬롯이 가득 찼습니다.")
        {
            popY = false;
            // Finds the bag capacity from ExpandBag by matching i against it, then scans that many
            // "merCard" slots for an empty string.
            for (int i = 0; i < 6; i++)
            {
                if (PlayerPrefs.GetInt("ExpandBag") == i)
                {
                    // Capacity is (ExpandBag + 1) * 8. With ExpandBag 2, i becomes 24 and slots 0
                    // to 23 are checked. Reassigning i to 8 or more also ends the outer loop after
                    // this pass.
                    i = (i + 1) * 8;
                    for (int j = 0; j < i; j++)
                    {
                        if (PlayerPrefs.GetString("merCard" + j) == string.Empty)
                        {
                            popY = true;
                        }
                    }
                }
            }
            // With no free slot, the first Yes replaces the prompt with the full-bag message, and
            // a second Yes on that message closes the popup.
            if (!popY)
            {
                if (popUp_Label.text == "용병 슬롯이 가득 찼습니다.")
                {
                    popUp.SetActive(false);
                    GameObject.Find("BoxLid").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);

                    foreach (Collider2D gridEnable in gridButton)
                        gridEnable.enabled = true;
                    mainArrow_R.GetComponent<Collider2D>().enabled = true;
                    mainArrow_L.GetComponent<Collider2D>().enabled = true;
                }
                else
                {
                    popUp_Label.text = "용병 슬롯이 가득 찼습니다.";
                }
            }

            else if (popY)
            {
                // Normal draw: it needs 500 gold, deducts it and marks Grade 1. With 450 gold the
                // label switches to a refusal message that the failure branch below closes.
                if (popUp_Label.text == "기본 용병을 뽑으시겠습니까?")
                {
                    if (PlayerPrefs.GetInt("CurrentGold") >= 500)
                    {
                        PlayerPrefs.SetInt("CurrentGold", PlayerPrefs.GetInt("CurrentGold") - 500);
                        popCard.GetComponent<UISprite>().spriteName = "1_Card7";
                        Grade = 1;

                        // The popup card's scale tween is rewound so that it replays from the
                        // start on each draw.
                        popCard.GetComponent<TweenScale>().tweenFactor = 0.0f;

                        // The reveal is delayed 3 seconds. Mer_C stays visible until PickUpCard
                        // hides it and hands over to ViewCard, which reads Grade.
                        Invoke("PickUpCard", 3.0f);
                        popUp.SetActive(false);
                        Mer_C.SetActive(true);
                    }
                    else
                    {
                        popUp_Label.text = "우리가게에 거지는 필요 없어 썩 꺼져!!";
                    }
                }
                else if (popUp_Label.text == "좀 더 특별한 용병을 뽑으시겠습니까?")
                {
                    // Rare draw: the same steps as the normal draw with a 5000-gold price and
                    // Grade 3's neighbour, Grade 2.
                    if (PlayerPrefs.GetInt("CurrentGold") >= 5000)
                    {
                        PlayerPrefs.SetInt("CurrentGold", PlayerPrefs.GetInt("CurrentGold") - 5000);
                        popCard.GetComponent<UISprite>().spriteName = "1_Card8";
                        Grade = 2;

                        popCard.GetComponent<TweenScale>().tweenFactor = 0.0f;

                        Invoke("PickUpCard", 3.0f);
                        popUp.SetActive(false);
                        Mer_C.SetActive(true);
                    }
                    else
                    {
                        popUp_Label.text = "돈이 조금 모자르네요 ㅜㅜ";
                    }
                }
                else if (popUp_Label.text == "허허억!! 그 귀한 오징어를 구해오신겁니까?")
                {
                    // The balance check uses the first currency registered in StoreInfo, and the
                    // label refresh shows it before the charge.
                    var currencyId = StoreInfo.Currencies[0].ItemId;
                    currentSquid.text = string.Empty + StoreInventory.GetItemBalance(currencyId);
                    // At least 3 units are needed. Payment removes 3 units of "currency_SQUID"
                    // through StoreInventory.TakeItem and marks Grade 3.
                    if (StoreInventory.GetItemBalance(currencyId) >= 3)
                    {
                        StoreInventory.TakeItem("currency_SQUID", 3);
                        // 재화 차감

                        popCard.GetComponent<UISprite>().spriteName = "1_Card9";
                        Grade = 3;

                        popCard.GetComponent<TweenScale>().tweenFactor = 0.0f;

                        Invoke("PickUpCard", 3.0f);
                        popUp.SetActive(false);
                        Mer_C.SetActive(true);
                        Debug.Log(StoreInventory.GetItemBalance(currencyId));
                    }
                    else
                    {
                        popUp_Label.text = "아무리 돈이 많아도 오징어가 없으면 안돼요!";
                    }
                }
            }
        }

        #endregion

        #region 상점 부정

        else if (popUp_Label.text == "우리가게에 거지는 필요 없어 썩 꺼져!!"
            || popUp_Label.text == "돈이 조금 모자르네요 ㅜㅜ"
            || popUp_Label.text == "아무리 돈이 많아도 오징어가 없으면 안돼요!")
        {
            // Any of the three payment-failure messages closes the popup and restores the lid, the
            // grid and the main arrows, the same as Pop_ESC.
            popUp.SetActive(false);
            GameObject.Find("BoxLid").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);

            foreach (Collider2D gridEnable in gridButton)
                gridEnable.enabled = true;
            mainArrow_R.GetComponent<Collider2D>().enabled = true;
            mainArrow_L.GetComponent<Collider2D>().enabled = true;
        }

        #endregion

        #region 가방 확장

        else if (popUp_Label.text == "가방을 확장하시겠습니니까?")
        {
            // The first Yes on the expansion question shows the price for the next bag level:
            // 0→500, 1→2000, 2→5000, 3→12000 and 4→30000 gold. Level 5 shows the message that no
            // further expansion is possible.
            if (PlayerPrefs.GetInt("ExpandBag") == 0)
            {
                popUp_Label.text = "500골드가 차감됩니다. 동의하십니까.";
            }
            else if (PlayerPrefs.GetInt("ExpandBag") == 1)
            {
                popUp_Label.text = "2000골드가 차감됩니다. 동의하십니까.";
            }
            else if (PlayerPrefs.GetInt("ExpandBag") == 2)
            {
                popUp_Label.text = "5000골드가 차감됩니다. 동의하십니까.";
            }
            else if (PlayerPrefs.GetInt("ExpandBag") == 3)
            {
                popUp_Label.text = "12000골드가 차감됩니다. 동의하십니까.";
            }
            else if (PlayerPrefs.GetInt("ExpandBag") == 4)
            {
                popUp_Label.text = "30000골드가 차감됩니다. 동의하십니까.";
            }
            else if (PlayerPrefs.GetInt("ExpandBag") == 5)
            {
                popUp_Label.text = "더 이상 가방을 확장할 수 없습니다";
            }
        }

        else if (popUp_Label.text == "500골드가 차감됩니다. 동의하십니까.")
        {
            // A second Yes pays the quoted price and raises ExpandBag by one. Here 500 gold moves
            // the bag from level 0 to 1, which doubles capacity from 8 to 16 slots.
            if (PlayerPrefs.GetInt("CurrentGold") >= 500)
            {
                PlayerPrefs.SetInt("CurrentGold", PlayerPrefs.GetInt("CurrentGold") - 500);
                popUp.SetActive(false);
                foreach (Collider2D gridEnable in gridButton)
                    gridEnable.enabled = true;
                // The new ExpandBag value is read directly by Pop_Y's slot scan and by the page
                // buttons. With level 1, for example, the bag holds 16 slots on 2 pages.
                PlayerPrefs.SetInt("ExpandBag", 1);
            }
            else
            {
                popUp_Label.text = "가방이 필요하면 돈을 더 가져 오라고!!";
            }
        }

        else if (popUp_Label.text == "2000골드가 차감됩니다. 동의하십니까.")
        {
            if (PlayerPrefs.GetInt("CurrentGold") >= 2000)
            {
                PlayerPrefs.SetInt("CurrentGold", PlayerPrefs.GetInt("CurrentGold") - 2000);
                popUp.SetActive(false);
                foreach (Collider2D gridEnable in gridButton)
                    gridEnable.enabled = true;
                PlayerPrefs.SetInt("ExpandBag", 2);
            }
            else
            {
                popUp_Label.text = "가방이 필요하면 돈을 더 가져 오라고!!";
            }
        }

        else if (popUp_Label.text == "5000골드가 차감됩니다. 동의하십니까.")
        {
            if (PlayerPrefs.GetInt("CurrentGold") >= 5000)
            {
                PlayerPrefs.SetInt("CurrentGold", PlayerPrefs.GetInt("CurrentGold") - 5000);
                popUp.SetActive(false);
                foreach (Collider2D gridEnable in gridButton)
                    gridEnable.enabled = true;
                PlayerPrefs.SetInt("ExpandBag", 3);
            }
            else
            {
                popUp_Label.text = "가방이 필요하면 돈을 더 가져 오라고!!";
            }
        }

        else if (popUp_Label.text == "12000골드가 차감됩니다. 동의하십니까.")
        {
            if (PlayerPrefs.GetInt("CurrentGold") >= 12000)
            {
                PlayerPrefs.SetInt("CurrentGold", PlayerPrefs.GetInt("CurrentGold") - 12000);
                popUp.SetActive(false);
                foreach (Collider2D gridEnable in gridButton)
                    gridEnable.enabled = true;
                PlayerPrefs.SetInt("ExpandBag", 4);
            }
            else
            {
                popUp_Label.text = "가방이 필요하면 돈을 더 가져 오라고!!";
            }
        }

        else if (popUp_Label.text == "30000골드가 차감됩니다. 동의하십니까.")
        {
            if (PlayerPrefs.GetInt("CurrentGold") >= 30000)
            {
                PlayerPrefs.SetInt("CurrentGold", PlayerPrefs.GetInt("CurrentGold") - 30000);
                popUp.SetActive(false);
                foreach (Collider2D gridEnable in gridButton)
                    gridEnable.enabled = true;
                PlayerPrefs.SetInt("ExpandBag", 5);
            }
            else
            {
                popUp_Label.text = "가방이 필요하면 돈을 더 가져 오라고!!";
            }
        }

        else if (popUp_Label.text == "더 이상 가방을 확장할 수 없습니다" || popUp_Label.text == "가방이 필요하면 돈을 더 가져 오라고!!")
        {
            // Yes on the final informational messages just closes the popup and re-enables the
            // grid.
            popUp.SetActive(false);
            foreach (Collider2D gridEnable in gridButton)
                gridEnable.enabled = true;
        }

        #endregion
    }

    #region 용병 카드 뽑기 시스템

    /// <summary>
    /// Runs 3 seconds after a successful draw payment. It hides Mer_C and hands off to ViewCard
    /// through Invoke instead of calling it directly.
    /// </summary>
    private void PickUpCard()
    {
        Mer_C.SetActive(false);
        Invoke("ViewCard", 0.0f);
    }

    /// <summary>
    /// Picks the drawn card's sprite from the Grade set by Pop_Y, shows it over shopFade, plays the
    /// effect and sound, and clears Grade. UnityEngine.Random.Range with int arguments excludes the
    /// upper bound, so Range(0, 10) yields 0 to 9. The results are stored in floats but hold whole
    /// numbers, so the == tests match exactly.
    /// </summary>
    private void ViewCard()
    {
        fixedUIArrow[0].GetComponent<BoxCollider2D>().enabled = false;
        fixedUIArrow[1].GetComponent<BoxCollider2D>().enabled = false;

        if (Grade == 1)
        {
            // Grade 1 table: values 0–4 (half the cases) give Card_000 to Card_004, 5 gives
            // Card_015, 6 gives Card_022, and 7–9 (three in ten) go to a second roll.
            float ran = Random.Range(0, 10);
            if (ran < 5)
            {
                // "Card_00" plus a single digit forms a three-digit name. A roll of 3, for
                // example, gives "Card_003".
                RanCard.GetComponent<UISprite>().spriteName = "Card_00" + (int) ran;
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran == 5)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_015";
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran == 6)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_022";
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran > 6)
            {
                // The second roll gives 27, 28 or 29, so the names are Card_027 to Card_029 with
                // equal odds.
                float ran1 = Random.Range(27, 30);
                RanCard.GetComponent<UISprite>().spriteName = "Card_0" + (int) ran1;
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
        }

        else if (Grade == 2)
        {
            // Grade 2 draws from 8 to 16, nine values each with a one-in-nine chance. The branches
            // below map them to sprite names.
            float ran2 = Random.Range(8, 17);
            // Values 8 and 9 need the "Card_00" prefix and 10 to 12 the "Card_0" prefix, so that
            // every name has three digits after "Card_".
            if (ran2 < 10)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_00" + (int) ran2;
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran2 <= 12 && ran2 >= 10)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_0" + (int) ran2;
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran2 == 13)
            {
                // A roll of 13 gives Card_018 or Card_019 with equal odds.
                float ran3 = Random.Range(18, 20);
                RanCard.GetComponent<UISprite>().spriteName = "Card_0" + (int) ran3;
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran2 == 14)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_021";
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran2 == 15)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_031";
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran2 == 16)
            {
                // A roll of 16 triggers a one-in-thirty inner roll. Only 17 gives Card_023 to
                // Card_025, so each of those has an overall chance of 1/9 × 1/30 × 1/3. Every
                // other inner value gives Card_031.
                float ran4 = Random.Range(0, 30);
                if (ran4 == 17)
                {
                    float ran5 = Random.Range(23, 26);
                    RanCard.GetComponent<UISprite>().spriteName = "Card_0" + (int) ran5;
                    shopFade.SetActive(true);
                    RanCard.SetActive(true);
                }
                else
                {
                    RanCard.GetComponent<UISprite>().spriteName = "Card_031";
                    shopFade.SetActive(true);
                    RanCard.SetActive(true);
                }
            }
        }

        else if (Grade == 3)
        {
            // Grade 3 draws from 0 to 11, and each value maps to a fixed sprite with one-in-twelve
            // odds. Value 3 rolls again for Card_023 to Card_025.
            float ran6 = Random.Range(0, 12);
            if (ran6 == 0)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_005";
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran6 == 1)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_012";
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran6 == 2)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_016";
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran6 == 3)
            {
                float ran7 = Random.Range(23, 26);
                RanCard.GetComponent<UISprite>().spriteName = "Card_0" + (int) ran7;
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran6 == 4)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_030";
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran6 == 5)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_032";
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran6 == 6)
            {
                // For 6 and 7 the roll itself supplies the digit, giving Card_006 and Card_007.
                RanCard.GetComponent<UISprite>().spriteName = "Card_00" + (int) ran6;
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran6 == 7)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_00" + (int) ran6;
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran6 == 8)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_014";
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran6 == 9)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_017";
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran6 == 10)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_020";
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
            else if (ran6 == 11)
            {
                RanCard.GetComponent<UISprite>().spriteName = "Card_026";
                shopFade.SetActive(true);
                RanCard.SetActive(true);
            }
        }
        if (PlayerPrefs.GetInt("SE") == 1) AudioSource.PlayClipAtPoint(cardEffectSound, Vector3.zero, 1.0f);
        // The effect is spawned in world space at the origin with z of -50, and no reference is
        // kept. Each reveal creates a new instance.
        GameObject _effect = Instantiate(cardEffect) as GameObject;
        _effect.transform.position = new Vector3(0, 0, -50);

        // Resetting Grade means a later ViewCard without a new payment in Pop_Y selects no sprite.
        Grade = 0;
    }

    /// <summary>
    /// Accepts the revealed card. It counts it in "Collect", marks every matching MerList
    /// docSuppoter entry as collected in prefs and hides it, stores the sprite name in the card
    /// slots and saves. It then closes the reveal and asks MerList to reload its display.
    /// </summary>
    public void Shop_Y()
    {
        // Collect is read back on the next frame by Update for its label.
        PlayerPrefs.SetInt("Collect", PlayerPrefs.GetInt("Collect") + 1);
        foreach (Collider2D gridEnable in gridButton)
            gridEnable.enabled = true;


        // The first 48 docSuppoter entries are compared by GameObject name with RanCard's sprite
        // name. A match is hidden and persisted as "docSuppoter" + index = 1, and null entries are
        // only logged.
        for (int i = 0; i < 48; i++)
        {
            if (MerList.instance.docSuppoter[i] == null)
            {
                Debug.Log("MerList.instance.docSuppoter[i].name == null");
            }
            else
            {
                if (RanCard.GetComponent<UISprite>().spriteName == MerList.instance.docSuppoter[i].name)
                {
                    MerList.instance.docSuppoter[i].SetActive(false);
                    PlayerPrefs.SetInt("docSuppoter" + i, 1);
                }   
            }
            
        }

        // The first empty "merCard" slot in index order receives the drawn sprite name, and
        // PlayerPrefs.Save writes it to disk at once.
        for (int i = 0; i < 48; i++)
        {
            if (PlayerPrefs.GetString("merCard" + i) == string.Empty
                && RanCard.GetComponent<UISprite>().spriteName != string.Empty)
            {
                PlayerPrefs.SetString("merCard" + i, RanCard.GetComponent<UISprite>().spriteName);
                PlayerPrefs.Save();
                // Clearing the sprite name after storing keeps the same card from being written a
                // second time as the loop continues.
                RanCard.GetComponent<UISprite>().spriteName = null;
            }
        }
        GameObject.Find("BoxLid").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
        mainArrow_R.GetComponent<Collider2D>().enabled = true;
        mainArrow_L.GetComponent<Collider2D>().enabled = true;

        shopFade.SetActive(false);
        RanCard.SetActive(false);

        // Called last, after the prefs are written, so that MerList reads the updated slots and
        // collection flags.
        MerList.instance.GetInfo();
    }

    #endregion

    #region Enforce

    /// <summary>
    /// Switches the enforce panel to the enchant box; GO_EquipBotton switches it back.
    /// </summary>
    public void GO_InchantBotton()
    {
        equipBox.SetActive(false);
        inchantBox.SetActive(true);
    }

    public void GO_EquipBotton()
    {
        inchantBox.SetActive(false);
        equipBox.SetActive(true);
    }

    #endregion

    /// <summary>
    /// Starts the bag expansion flow. The grid is blocked and the question text is set, and Pop_Y
    /// matches that text exactly to quote the price for the next level.
    /// </summary>
    public void Expand()
    {
        foreach (Collider2D gridEnable in gridButton)
            gridEnable.enabled = false;
        popUp.SetActive(true);
        popUp_Label.text = "가방을 확장하시겠습니니까?";
    }

    /// <summary>
    /// Moves one page back through the mercenary grid and wraps from page 0 to the last page. The
    /// page count is ExpandBag + 1, so with ExpandBag 3, pressing from page 0 shows merCard[24..31]
    /// and sets merBag to 3. Showing or hiding a page toggles the sprite and the collider of its 8
    /// cards. With ExpandBag 0 no branch runs, and the label stays "Page 1".
    /// </summary>
    public void MerLeftButton()
    {
        if (PlayerPrefs.GetInt("ExpandBag") == 1)
        {
            // With two pages, going left from page 0 and going right from page 0 both land on page
            // 1.
            if (merBag == 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 1;
            }
            else if (merBag == 1)
            {
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                merBag = 0;
            }
        }
        else if (PlayerPrefs.GetInt("ExpandBag") == 2)
        {
            if (merBag == 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 2;
            }
            else if (merBag == 1)
            {

                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                merBag = 0;
            }
            else if (merBag == 2)
            {
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 1;
            }
        }
        else if (PlayerPrefs.GetInt("ExpandBag") == 3)
        {
            // Same pattern with four pages: page 0 wraps to page 3, and every other page steps
            // down by one.
            if (merBag == 0)
            {

                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 24; i < 32; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 3;
            }
            else if (merBag == 1)
            {
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 0;
            }
            else if (merBag == 2)
            {
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 1;
            }
            else if (merBag == 3)
            {
                for (int i = 24; i < 32; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 2;
            }
        }
        else if (PlayerPrefs.GetInt("ExpandBag") == 4)
        {
            if (merBag == 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 32; i < 40; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 4;
            }
            else if (merBag == 1)
            {
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 0;
            } 
            else if (merBag == 2)
            {
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 1;
            }
            else if (merBag == 3)
            {
                for (int i = 24; i < 32; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 2;
            }
            else if (merBag == 4)
            {
                for (int i = 32; i < 40; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 24; i < 32; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 3;
            }
        }
        else if (PlayerPrefs.GetInt("ExpandBag") == 5)
        {
            if (merBag == 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 40; i < 48; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 5;
            }
            else if (merBag == 1)
            {
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 0;
            }
            else if (merBag == 2)
            {
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 1;
            }
            else if (merBag == 3)
            {
                for (int i = 24; i < 32; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 2;
            }
            else if (merBag == 4)
            {
                for (int i = 32; i < 40; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 24; i < 32; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 3;
            }
            else if (merBag == 5)
            {
                for (int i = 40; i < 48; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 32; i < 40; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 4;
            }
        }
        // The label is 1-based, so merBag 0 shows "Page 1".
        BagNO.text = "Page " + (merBag + 1);
    }

    /// <summary>
    /// Moves one page forward and wraps from the last page back to page 0. For example, with
    /// ExpandBag 4 and merBag 4, pressing shows merCard[0..7] and sets merBag to 0. The page layout
    /// and the toggling match MerLeftButton.
    /// </summary>
    public void MerRightButton()
    {
        // With two pages this branch is the same toggle as MerLeftButton's.
        if (PlayerPrefs.GetInt("ExpandBag") == 1)
        {
            if (merBag == 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 1;
            }
            else if (merBag == 1)
            {
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                merBag = 0;
            }
        }
        else if (PlayerPrefs.GetInt("ExpandBag") == 2)
        {
            if (merBag == 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 1;
            }
            else if (merBag == 1)
            {
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 2;
            }
            else if (merBag == 2)
            {
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 0;
            }
        }
        else if (PlayerPrefs.GetInt("ExpandBag") == 3)
        {
            if (merBag == 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 1;
            }
            else if (merBag == 1)
            {
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 2;
            }
            else if (merBag == 2)
            {
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 24; i < 32; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 3;
            }
            else if (merBag == 3)
            {
                for (int i = 24; i < 32; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 0;
            }
        }
        else if (PlayerPrefs.GetInt("ExpandBag") == 4)
        {
            if (merBag == 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 1;
            }
            else if (merBag == 1)
            {
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 2;
            }
            else if (merBag == 2)
            {
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 24; i < 32; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 3;
            }
            else if (merBag == 3)
            {
                for (int i = 24; i < 32; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 32; i < 40; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 4;
            }
            else if (merBag == 4)
            {
                for (int i = 32; i < 40; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 0;
            }
        }
        else if (PlayerPrefs.GetInt("ExpandBag") == 5)
        {
            if (merBag == 0)
            {

                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 1;
            }
            else if (merBag == 1)
            {
                for (int i = 8; i < 16; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 2;
            }
            else if (merBag == 2)
            {
                for (int i = 16; i < 24; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 24; i < 32; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 3;
            }
            else if (merBag == 3)
            {
                for (int i = 24; i < 32; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 32; i < 40; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 4;
            }
            else if (merBag == 4)
            {
                for (int i = 32; i < 40; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 40; i < 48; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 5;
            }
            else if (merBag == 5)
            {
                for (int i = 40; i < 48; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = false;

                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = false;
                }
                for (int i = 0; i < 8; i++)
                {
                    MerList.instance.merCard[i].GetComponent<UISprite>().enabled = true;
                    MerList.instance.merCard[i].GetComponent<Collider2D>().enabled = true;
                }
                merBag = 0;
            }
        }
        // Updated after every press, including when no ExpandBag branch matched, so it always
        // reflects merBag.
        BagNO.text = "Page " + (merBag + 1);
    }

    #region Cash Charge

    /// <summary>
    /// Shows the cash popup and hides the other two. It blocks the lobby panel, the lobby map, the
    /// arrows and the grid, and Gold_CashPop_X or Gold_Y restores them. The arrows are reached
    /// through BoxCollider2D here, so they must carry that collider type.
    /// </summary>
    public void CashPop()
    {
        mainArrow_R.GetComponent<BoxCollider2D>().enabled = false;
        mainArrow_L.GetComponent<BoxCollider2D>().enabled = false;
        setupPop.SetActive(false);
        goldPop.SetActive(false);
        cashPop.SetActive(true);
        mainPanel.collider2D.enabled = false;
        lobbyMap.SetActive(false);
        foreach (Collider2D gridEnable in gridButton)
            gridEnable.enabled = false;
    }

    /// <summary>
    /// Shows the gold purchase popup and hides the other two. The input blocking is the same as
    /// CashPop.
    /// </summary>
    public void GoldPop()
    {
        setupPop.SetActive(false);
        cashPop.SetActive(false);
        goldPop.SetActive(true);
        mainPanel.collider2D.enabled = false;
        lobbyMap.SetActive(false);
        mainArrow_R.GetComponent<Collider2D>().enabled = false;
        mainArrow_L.GetComponent<Collider2D>().enabled = false;
        foreach (Collider2D gridEnable in gridButton)
            gridEnable.enabled = false;
    }

    /// <summary>
    /// Shows the settings popup and hides the other two. The input blocking is the same as CashPop.
    /// </summary>
    public void SetUpPop()
    {
        cashPop.SetActive(false);
        goldPop.SetActive(false);
        setupPop.SetActive(true);
        mainPanel.collider2D.enabled = false;
        lobbyMap.SetActive(false);
        mainArrow_R.GetComponent<Collider2D>().enabled = false;
        mainArrow_L.GetComponent<Collider2D>().enabled = false;
        foreach (Collider2D gridEnable in gridButton)
            gridEnable.enabled = false;
    }

    /// <summary>
    /// Closes whichever of the three popups is open and re-enables everything they disabled.
    /// </summary>
    public void Gold_CashPop_X()
    {
        cashPop.SetActive(false);
        goldPop.SetActive(false);
        setupPop.SetActive(false);
        mainPanel.collider2D.enabled = true;
        lobbyMap.SetActive(true);
        mainArrow_R.GetComponent<Collider2D>().enabled = true;
        mainArrow_L.GetComponent<Collider2D>().enabled = true;
        foreach (Collider2D gridEnable in gridButton)
            gridEnable.enabled = true;
    }

	
    /// <summary>
    /// Exchanges the store currency for gold according to the offer text in goldPopText. The three
    /// offers pay 10000 gold for 10 units, 55000 for 50 and 115000 for 100 of "currency_SQUID".
    /// Payment happens only when the balance covers the cost; otherwise nothing changes.
    /// </summary>
    public void Gold_Y()
    {
        // The label string is the only selector, so it must match exactly the text written when
        // the offer is chosen.
        if (goldPopText.text == "오징어 10개를 소비해 10,000골드를 구입합니다.")
        {
            if (StoreInventory.GetItemBalance("currency_SQUID") >= 10)
            {
                StoreInventory.TakeItem("currency_SQUID", 10);
                PlayerPrefs.SetInt("CurrentGold", PlayerPrefs.GetInt("CurrentGold") + 10000);
            }
        }
        else if (goldPopText.text == "오징어 50개를 소비해 55,000골드를 구입합니다.")
        {

            if (StoreInventory.GetItemBalance("currency_SQUID") >= 50)
            {
                StoreInventory.TakeItem("currency_SQUID", 50);
                PlayerPrefs.SetInt("CurrentGold", PlayerPrefs.GetInt("CurrentGold") + 55000);
            }
        }
        else if (goldPopText.text == "오징어 100개를 소비해 115,000골드를 구입합니다.")
        {
            if (StoreInventory.GetItemBalance("currency_SQUID") >= 100)
            {
                StoreInventory.TakeItem("currency_SQUID", 100);
                PlayerPrefs.SetInt("CurrentGold", PlayerPrefs.GetInt("CurrentGold") + 115000);
            }
        }


        // The popup closes whether or not a purchase went through, and the lobby input is restored
        // as in Gold_CashPop_X.
        cashPop.SetActive(false);
        goldPop.SetActive(false);
        setupPop.SetActive(false);
        mainPanel.collider2D.enabled = true;
        lobbyMap.SetActive(true);
        mainArrow_R.GetComponent<Collider2D>().enabled = true;
        mainArrow_L.GetComponent<Collider2D>().enabled = true;
        foreach (Collider2D gridEnable in gridButton)
            gridEnable.enabled = true;
    }

    #endregion

    /// <summary>
    /// Leaves the lobby by loading the scene named "Stage1_Endless".
    /// </summary>
    public void Muhanmode()
    {
        Application.LoadLevel("Stage1_Endless");
    }
}
