/*
 * Drives whole battle stages through the Battle base class and checks the results. Each test sets
 * fields such as maxCount and checkEnd, calls Open with a stage name, then advances the frame loop
 * with Engine.Step or Engine.Run. It then checks game objects, the defence zone, the hero's
 * counters and PlayerPrefs. Values stored before Open, such as the saved stage and chapter, are
 * what the stage reads when it loads, so they must be set first. Several tests build bare objects
 * with Make or Prefab around one game component and call its Unity messages directly through
 * Engine.Send instead of waiting for physics.
 */
using System;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class BattleTests : Battle
{
    /// <summary>
    /// Live enemies are found by the clone name Unity gives instantiated objects. The query runs
    /// again on each access, so a destroyed slime drops out of the array.
    /// </summary>
    GameObject[] Enemies { get { return Engine.Objects.Where(o => o.name == "Slime(Clone)").ToArray(); } }

    [Fact]
    public void J14_EnemiesFallAcrossSpawner_WallCostsDefence_ZeroFreezesThenLoses()
    {
        // Six enemies give the wall enough hits to fall from five defence to zero within the step
        // loops below.
        maxCount = 6;
        Open("Stage1_3");
        // Moving the hero out to x = 20 keeps it from bouncing the falling enemies, so they reach
        // the wall.
        player.transform.position = new Vector3(20, -3, 0);
        Engine.Run(1.1f);
        // Single requires that exactly one enemy exists after 1.1 s; a second spawn in that time
        // fails the test.
        var first = Enemies.Single();
        Assert.InRange(first.transform.position.x, -3f, 3f);
        float y = first.transform.position.y;
        Engine.Run(0.5f);
        // The enemy must fall more than 0.9 units in half a second, which shows it is descending
        // rather than waiting.
        Assert.True(first.transform.position.y < y - 0.9f);
        // This steps until the first wall hit lowers defence from 5. The 500-step cap turns an
        // enemy that never lands into a failed assert instead of a hang.
        for (int i = 0; i < 500 && zone.cur_defencePoint == 5; i++) Engine.Step();
        Assert.Equal(4, zone.cur_defencePoint);
        Engine.Step();
        // One more step lets the bar catch up, so it reads 4 / 5 = 0.8, compared to three
        // decimals.
        Assert.Equal(0.8f, zone.hpBar.fillAmount, 3);
        for (int i = 0; i < 600 && zone.cur_defencePoint > 0; i++) Engine.Step();
        Assert.Equal(0, zone.cur_defencePoint);
        // At zero defence, time freezes and the player is paused while the Continue popup waits
        // for an answer.
        Assert.Equal(0, Time.timeScale);
        var popup = GameObject.Find("Continue");
        Assert.NotNull(popup);
        Assert.True(player.GetComponent<PlayerMove>().playerPause);

        // Declining to continue: one step later the lose screen is up, time runs again and the
        // supporter slot's collider is off.
        Engine.Send(popup, "N_button");
        Engine.Step();
        Assert.True(zone.lose.activeSelf && zone.isLose);
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameObject.Find("Suppoter_Panel/SuppoterPos1").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void J14_HeroFollowsPointer_BouncesEnemy_ComboScore_KillDropsGold()
    {
        // A single enemy spawned within a width of 2 lands near the centre, where the clamped hero
        // can reach it.
        maxCount = 1;
        spawnWidth = 2;
        // Starting from 100 gold shows that collected gold is added to the saved amount.
        PlayerPrefs.SetInt("CurrentGold", 100);
        // With checkEnd off, the stage does not finish by itself while the test waits on the slime
        // and the coin.
        checkEnd = false;
        Open("Stage1_3");
        Engine.Run(1.1f);
        var slime = Enemies.Single();
        // Pressing on the hero's screen position grabs it, so on the next step the pointer's x
        // drives the hero.
        Engine.Press(Screen(player.transform.position));
        Engine.Step();
        Engine.PointerPosition = Screen(new Vector3(slime.transform.position.x, 0, 0));
        Engine.Step();
        // The hero follows the pointer's x but is clamped to ±2.2; for example, a slime at x = 2.5
        // leaves the hero at 2.2.
        Assert.Equal(Mathf.Clamp(slime.transform.position.x, -2.2f, 2.2f), player.transform.position.x, 2);
        // The loop runs while the slime exists; Unity's bool conversion of a destroyed object ends
        // it.
        for (int i = 0; i < 400 && slime; i++) Engine.Step();
        Assert.True(slime == null);
        // Two bounces kill the slime, so combo and score are both 2, the label reads 20 and the
        // score is saved. Defence stays 5 because nothing reached the wall.
        Assert.Equal(2, hero.combo);
        Assert.Equal(2, hero.score);
        Assert.Equal("20", hero.scoreText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Score"));
        Assert.Equal(5, zone.cur_defencePoint);
        var coin = GameObject.Find("Gold(Clone)");
        // The pointer chases the coin each step until the coin is collected and destroyed, or 100
        // steps pass.
        for (int i = 0; i < 100 && coin; i++)
        {
            Engine.PointerPosition = Screen(coin.transform.position);
            Engine.Step();
        }
        // The kill drops 3 gold: 100 saved + 3 = 103, while the run total and the label both show
        // 3.
        Assert.Equal(3, hero.goldCount);
        Assert.Equal(103, PlayerPrefs.GetInt("CurrentGold"));
        Assert.Equal(3, PlayerPrefs.GetInt("TotalGold"));
        Assert.Equal(": 3", hero.goldText.text);

        // CriticalShot must create the critical effect at once, since it is looked up before any
        // step. CriticalMove then carries it to local x = 500 within 0.6 s.
        Engine.Send(player, "CriticalShot");
        var critical = GameObject.Find("critical(Clone)");
        Engine.Send(player, "CriticalMove");
        Engine.Run(0.6f);
        Assert.Equal(new Vector3(500, 0, 0), critical.transform.localPosition);
    }

    /// <summary>
    /// In the first two rows, clearing 1-3 with saved stage 3 gives 8 EXP and moves the stage to 4,
    /// while saved stage 5 is left at 5. In the third row, clearing 1-9 gives 13 EXP and rolls over
    /// to chapter 2, stage 0.
    /// </summary>
    [Theory]
    [InlineData("Stage1_3", 3, 1, 8, 4, 1)]
    [InlineData("Stage1_3", 5, 1, 8, 5, 1)]
    [InlineData("Stage1_9", 9, 1, 11 + 2, 0, 2)]
    public void J14_EndMarkerPastWallWins_ExpAndProgress(string level, int stage, int chapter, int exp, int stageAfter, int chapterAfter)
    {
        // With no enemies, only the end marker passing the wall can decide the stage within three
        // seconds.
        maxCount = 0;
        PlayerPrefs.SetInt("Stage", stage);
        PlayerPrefs.SetInt("Chapter", chapter);
        Open(level);
        Engine.Run(3f);
        Assert.True(zone.win.activeSelf);
        Assert.Equal(exp, PlayerPrefs.GetFloat("EXP"));
        Assert.Equal(stageAfter, PlayerPrefs.GetInt("Stage"));
        Assert.Equal(chapterAfter, PlayerPrefs.GetInt("Chapter"));
        Assert.False(GameObject.Find("Suppoter_Panel/SuppoterPos1").GetComponent<Collider>().enabled);
    }

    /// <summary>
    /// Expected zone.Exp values: chapter 1 rises with the stage (7, 8, 9 for stages 1, 6, 8) and
    /// later chapters start higher. Stage 0 and chapter 5 both give 0.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 7)]
    [InlineData(1, 6, 8)]
    [InlineData(1, 8, 9)]
    [InlineData(2, 5, 10)]
    [InlineData(2, 9, 13)]
    [InlineData(3, 0, 11)]
    [InlineData(3, 7, 16)]
    [InlineData(4, 4, 20)]
    [InlineData(4, 9, 25)]
    [InlineData(1, 0, 0)]
    [InlineData(5, 1, 0)]
    public void ExpByChapterAndStage(int chapter, int stage, int exp)
    {
        Open("Stage1_1");
        // Chapter and stage are written onto the zone after loading, so Exp uses these values
        // rather than the loaded stage's.
        zone._chapter = chapter;
        zone._stage = stage;
        zone.Exp();
        Assert.Equal(exp, PlayerPrefs.GetFloat("EXP"));
    }

    /// <summary>
    /// Fifteen plain hits score 26, five super-star hits score 10, and 31 hits with both flags
    /// score 93 + 9 + 30 + 6 = 138.
    /// </summary>
    [Theory]
    [InlineData(false, false, 15, 26)]
    [InlineData(true, false, 5, 10)]
    [InlineData(true, true, 31, 93 + 9 + 30 + 6)]
    public void ScoreAndComboBonuses(bool superStar, bool cheerLeader, int hits, int score)
    {
        maxCount = 0;
        Open("Stage1_1");
        hero._isSuperStar = superStar;
        hero._isCheerLeader = cheerLeader;
        // A Monster collider serves as the other party of each trigger. The hero's
        // OnTriggerEnter2D is called directly, so hits need no physics step.
        var monster = Prefab("M", "Monster", 0).GetComponent<Collider2D>();
        for (int i = 0; i < hits; i++) Engine.Send(player, "OnTriggerEnter2D", monster);
        Assert.Equal(hits, hero.combo);
        Assert.Equal(score, hero.score);
        // The combo sprite name begins combo1 below 15 hits, combo2 from 15 and combo3 from 30;
        // for example, 31 hits expect combo3.
        Assert.Equal(hits > 14 ? "combo" + (hits >= 30 ? 3 : 2) : "combo1", hero.comboImage.GetComponent<UISprite>().spriteName.Substring(0, 6));
    }

    [Fact]
    public void EnemyMoveStyles()
    {
        maxCount = 0;
        checkEnd = false;
        Open("Stage1_1");
        // Clones the stage's enemy prefab at height 4 with stop height 2, hold time 1 and dash
        // speed 10, so the four enemies differ only in style and x.
        Enemymanager Spawn(MOVESTYLE style, float x)
        {
            var copy = (GameObject)UnityEngine.Object.Instantiate(enemy, new Vector3(x, 4, 0), Quaternion.identity);
            var e = copy.GetComponent<Enemymanager>();
            e.moveStyle = style;
            e.stopPosition = 2;
            e.maxHoldTime = 1;
            e.dashSpeed = 10;
            return e;
        }
        var normal = Spawn(MOVESTYLE.NORMAL, -2);
        var dash = Spawn(MOVESTYLE.DASH, -1);
        var zig = Spawn(MOVESTYLE.ZIG, 0);
        var curve = Spawn(MOVESTYLE.CURVE, 1);
        Engine.Step();
        // After one step the zig enemy has moved to about ±3, the start of its zigzag.
        float zigStart = zig.transform.position.x;
        Assert.InRange(Math.Abs(zigStart), 2.9f, 3f);
        Engine.Run(1f);
        // Within a second the normal enemy has dropped from 4 to its stop height of 2.
        Assert.Equal(2f, normal.transform.position.y, 1);
        // The curve enemy floats with zero gravity until it reaches its path point.
        Assert.Equal(0f, curve.rigidbody2D.gravityScale);
        curve.transform.position = new Vector3(1, 1.5f, 0); // where its path would have taken it
        Engine.Run(1f);
        // Two seconds in, the dash enemy is still holding just under its stop height.
        Assert.InRange(dash.transform.position.y, 1.9f, 2f);
        // The expression is scaled by the start side. With zigStart = 3 it equals -x, so x must
        // lie between -2.2 and -1.7, on the opposite side.
        Assert.InRange(-zigStart / 3 * zig.transform.position.x, 1.7f, 2.2f);
        // The zig enemy falls 1.5 per second, so after two seconds 4 − 3 = 1.
        Assert.Equal(4 - 1.5f * 2, zig.transform.position.y, 1);
        Assert.True(curve.GetComponent<iTweenEvent>().enabled);
        // Once on its path point, the curve enemy enables its tween event and takes gravity 0.5.
        Assert.Equal(0.5f, curve.rigidbody2D.gravityScale);
        Engine.Run(0.5f);
        // After holding, the dash enemy drops below y = 0 within half a second.
        Assert.True(dash.transform.position.y < 0);
    }

    [Fact]
    public void J15_PauseFreezes_ContinueWithSquidRestoresDefence()
    {
        maxCount = 0;
        // Level 23 sets the defence that the continue below restores, 7.
        PlayerPrefs.SetInt("Level", 23);
        Open("Stage2_1");
        // Opening Stage2_1 saves chapter 2 as the current chapter.
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentChapter"));
        var ui = GameObject.Find("UIGame");
        // OnPause toggles. The first call freezes time, disables movement and centres the paused
        // text; the second resumes time and re-enables the supporter slot collider.
        Engine.Send(ui, "OnPause");
        Assert.Equal(0, Time.timeScale);
        Assert.False(player.GetComponent<PlayerMove>().enabled);
        Assert.Equal(Vector3.zero, ui.GetComponent<UIGameEvent>().pausedText.transform.localPosition);
        Engine.Send(ui, "OnPause");
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameObject.Find("SuppoterPos1").GetComponent<BoxCollider>().enabled);

        // One squid in the store balance pays for one continue.
        StoreInventory.GiveItem("currency_SQUID", 1);
        zone.cur_defencePoint = 0;
        // 0.04 s gives the zone time to notice zero defence and show the popup.
        Engine.Run(0.04f);
        var popup = GameObject.Find("Continue");
        Engine.Send(popup, "Y_button");
        // Answering yes with a squid restores defence to 7, spends the squid, unpauses the player
        // and keeps time running.
        Assert.Equal(7, zone.cur_defencePoint);
        Assert.Equal(0, StoreInventory.GetItemBalance("currency_SQUID"));
        Assert.False(player.GetComponent<PlayerMove>().playerPause);
        Assert.Equal(1, Time.timeScale);

        // A second fall to zero reaches the lose screen within one step, without the popup being
        // answered.
        zone.cur_defencePoint = 0;
        Engine.Step();
        Assert.True(zone.lose.activeSelf);
    }

    [Fact]
    public void J15_ContinueWithoutSquidLeadsToLose()
    {
        maxCount = 0;
        Open("Stage1_1");
        zone.cur_defencePoint = 0;
        Engine.Run(0.04f);
        // Answering yes with no squid does not continue: defence stays 0 and the lose screen
        // shows.
        Engine.Send(GameObject.Find("Continue"), "Y_button");
        Engine.Step();
        Assert.Equal(0, zone.cur_defencePoint);
        Assert.True(zone.lose.activeSelf);
    }

    /// <summary>
    /// The last row shows Next from 3-9 moving on to chapter 4's first stage.
    /// </summary>
    [Theory]
    [InlineData("Stage1_4", "ReGame", "Stage1_4")]
    [InlineData("Stage1_4", "Out", "Ui 1")]
    [InlineData("Stage1_4", "Next1", "Stage1_5")]
    [InlineData("Stage3_9", "Next1", "Stage4_1")]
    public void J15_ResultButtonsLoadTheirLevel(string level, string button, string next)
    {
        maxCount = 0;
        Open(level);
        // Time is frozen as on a result screen; each button must restore it before its level loads
        // within 0.2 s.
        Time.timeScale = 0;
        Engine.Send(GameObject.Find("Buttons"), button);
        Assert.Equal(1, Time.timeScale);
        Engine.Run(0.2f);
        Assert.Equal(next, Application.loadedLevelName);
    }

    [Fact]
    public void J15_NextPastLastStageShowsInfo()
    {
        maxCount = 0;
        Open("Stage4_9");
        // Next on 4-9 has no stage to go to, so it shows the info popup and leaves the level
        // loaded.
        var buttons = GameObject.Find("Buttons").GetComponent<InGameButtonManager>();
        Engine.Send(buttons.gameObject, "Next1");
        Engine.Run(0.2f);
        Assert.True(buttons.infoPop.activeSelf);
        Assert.Equal("Stage4_9", Application.loadedLevelName);
    }

    [Fact]
    public void OtherSpawnersDropTheirEnemies()
    {
        maxCount = 0;
        checkEnd = false;
        Open("Stage1_1");
        // Each spawner gets a bare prefab, and its clones are counted by name below.
        var dash = Make("Dash", null, typeof(BoxCollider2D), typeof(RandomEnemy_Dash)).GetComponent<RandomEnemy_Dash>();
        var zig = Make("Zig", null, typeof(BoxCollider2D), typeof(RandomEnemy_ZIG)).GetComponent<RandomEnemy_ZIG>();
        var end = Make("End", null, typeof(BoxCollider2D), typeof(RandomEnemy_EnemyEnd)).GetComponent<RandomEnemy_EnemyEnd>();
        var factory = Make("Factory").AddComponent<MonsterManager>();
        (dash.normalEnemy, dash._maxCount, dash._SpawnTime) = (Make("D", prefabs), 2, 0.5f);
        (zig.normalEnemy, zig._maxCount, zig._SpawnTime) = (Make("Z", prefabs), 2, 0.5f);
        (end.EnemyEnd, end._SpawnTime) = (Make("E", prefabs), 1);
        (factory.monster_RH, factory.monster_GH) = (Make("RH", prefabs), Make("GH", prefabs));
        Engine.Run(1.1f);
        Func<string, GameObject[]> copies = n => Engine.Objects.Where(o => o.name == n + "(Clone)").ToArray();
        // Max count 2 and spawn time 0.5 allow one or two dash and zig clones by 1.1 s, all at y =
        // 5.
        Assert.InRange(copies("D").Length, 1, 2);
        Assert.InRange(copies("Z").Length, 1, 2);
        Assert.All(copies("D").Concat(copies("Z")), o => Assert.Equal(5f, o.transform.position.y));
        // The end spawner places one marker at (0, 7, 0), and five more seconds still leave only
        // one.
        Assert.Equal(new Vector3(0, 7, 0), copies("E").Single().transform.position);
        // MonsterManager drops one of its two monster kinds at y = 3.5, on a whole-number column
        // from -2 to 2.
        var first = copies("RH").Concat(copies("GH")).Single();
        Assert.Equal(3.5f, first.transform.position.y);
        Assert.Contains(first.transform.position.x, new[] { -2f, -1f, 0f, 1f, 2f });
        Engine.Run(5f);
        Assert.Single(copies("E"));
        Assert.True(copies("RH").Length + copies("GH").Length >= 2);
    }

    [Fact]
    public void EnemyVariantsMoveSplitAndDie()
    {
        maxCount = 0;
        checkEnd = false;
        Open("Stage1_1");
        // position1 and position2 are the points green splits to; its sub clones appear at x = -1
        // and 1.
        Make("position1").transform.position = new Vector3(-1, 3, 0);
        Make("position2").transform.position = new Vector3(1, 3, 0);
        // The object named BlackMissile is expected to have moved below local y -0.5 after 0.2 s.
        var missile = Make("BlackMissile");
        // Makes a bare object holding a Rigidbody2D and the enemy script T. Gravity is off so only
        // the script moves it.
        GameObject At<T>(float x, float y) where T : Component
        {
            var go = Make(typeof(T).Name, null, typeof(Rigidbody2D), typeof(T));
            go.rigidbody2D.gravityScale = 0;
            go.transform.position = new Vector3(x, y, 0);
            return go;
        }
        var red = At<Red>(-2, 4);
        var green = At<Green>(0, 3.02f);
        green.GetComponent<Green>().green = Make("Sub", prefabs, typeof(Green_Sub));
        var blue = At<Blue>(1, 2.6f);
        var black = At<Black>(2, 3.01f);
        var yellow = At<Yellow>(2.5f, 0);
        Engine.Run(0.2f);
        // Red moves 0.05 down per step: 4 − 0.05 × 10 = 3.5 after 0.2 s, compared to two decimals.
        Assert.Equal(4 - 0.05f * 10, red.transform.position.y, 2);
        Assert.Equal(new[] { -1f, 1f }, Engine.Objects.Where(o => o.name == "Sub(Clone)").Select(o => o.transform.position.x));
        Assert.True(missile.transform.localPosition.y < -0.5f);
        // Yellow starts at rest, and by 2.1 s it moves at (-1, -0.5).
        Assert.Equal(Vector2.zero, yellow.rigidbody2D.velocity);
        Engine.Run(0.4f);
        // Blue stops at 2.5 and is gone by 2.1 s.
        Assert.Equal(2.5f, blue.transform.position.y, 1);
        Engine.Run(1.5f);
        Assert.Equal(new Vector2(-1, -0.5f), yellow.rigidbody2D.velocity);
        Assert.True(blue == null);

        var hitter = Make("Hit", null, typeof(BoxCollider2D)).GetComponent<Collider2D>();
        var orange = At<Orange>(0, 0);
        // Each enemy gets one trigger from a plain collider, and one step later all four are
        // destroyed.
        foreach (var go in new[] { red, green, orange, yellow }) Engine.Send(go, "OnTriggerEnter2D", hitter);
        Engine.Step();
        Assert.True(red == null && orange == null && yellow == null && green == null);
    }

    [Fact]
    public void Enemymanager111ShootsAndSplits()
    {
        maxCount = 0;
        checkEnd = false;
        Open("Stage1_1");
        // Sub_Position is where the division twin appears, (2, 1, 0).
        Make("Sub_Position").transform.position = new Vector3(2, 1, 0);
        var go = Make("E111", null, typeof(iTweenEvent), typeof(Rigidbody2D));
        go.rigidbody2D.gravityScale = 0;
        go.transform.position = new Vector3(0, 2.1f, 0);
        var e = go.AddComponent<Enemymanager_111>();
        (e.scale, e.moveSpeed, e.stopPosition, e.destroyPosition) = (Vector3.one, 0.01f, 2, -6);
        (e.acttkStyle, e.missileType, e.specialStyle) = (ACTTKSTYLE.SHOT, MISSLIETYPE.C_TYPE, SPECIALSTYLE.DIVISION);
        e.missile = new[] { Make("M0", prefabs), Make("M1", prefabs), Make("M2", prefabs) };
        e.twins = Make("Twin", prefabs);
        Engine.Run(0.3f);
        // C-type shots fire the third missile, and only once in 0.3 s.
        Assert.Single(Engine.Objects, o => o.name == "M2(Clone)");
        Assert.Equal(new Vector3(2, 1, 0), Engine.Objects.Single(o => o.name == "Twin(Clone)").transform.position);
        Assert.Equal(2.1f - 0.01f * 15, go.transform.position.y, 3);

        // A plain Enemymanager with division style near its stop height is checked alongside go.
        // Destroying every twin must leave both parents alive.
        var parent = ((GameObject)UnityEngine.Object.Instantiate(enemy, new Vector3(1, 1.9f, 0), Quaternion.identity)).GetComponent<Enemymanager>();
        (parent.specialStyle, parent.stopPosition) = (SPECIALSTYLE.DIVISION, 2);
        Engine.Step();
        foreach (var twin in Engine.Objects.Where(o => o.name == "Twin(Clone)" || o.name == "twins(Clone)").ToList())
            UnityEngine.Object.Destroy(twin); // the player kills the twins; the parents go on
        Engine.Run(0.1f);
        Assert.True(parent != null && go != null);
    }

    [Fact]
    public void GoldDriftsToAbsorber_CoinEffectFollowsHero_WallPinnedWhilePaused_MapSpeedsUp()
    {
        maxCount = 0;
        checkEnd = false;
        Open("Stage1_1");
        // A gold clone with gravity off and a disabled TweenPosition, so the absorber's tween
        // target can be read.
        var coin = (GameObject)UnityEngine.Object.Instantiate(gold, new Vector3(0, 0, 0), Quaternion.identity);
        coin.rigidbody2D.gravityScale = 0;
        coin.AddComponent<TweenPosition>().enabled = false;
        var magnet = Prefab("Magnet", "Absorption", -1);
        magnet.transform.parent = null;
        magnet.transform.position = new Vector3(0.5f, 0.5f, 0);
        Engine.Run(0.5f);
        // Within 0.5 s the absorber sets the coin's tween target to its own position, and by 1.1 s
        // the coin sits there.
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), coin.GetComponent<TweenPosition>().to);
        Engine.Run(0.6f);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), coin.transform.position);
        // A Suppoter-tagged object on the same spot collects the coin: the coin is destroyed and
        // the gold count is 1.
        var keeper = Prefab("Keeper", "Suppoter", -1);
        keeper.transform.parent = null;
        keeper.transform.position = new Vector3(0.5f, 0.5f, 0);
        Engine.Step();
        Assert.True(coin == null);
        Assert.Equal(1, hero.goldCount);

        var effect = Make("CoinGet").AddComponent<CoinGetEffect>();
        Engine.Step();
        // After one step, CoinGetEffect sits at the hero's position.
        Assert.Equal(player.transform.position, effect.transform.position);
        // Destory, spelled as the component spells it, leads to the effect's removal within 4.1 s.
        Engine.Send(effect.gameObject, "Destory");
        var map = Make("Map", null, typeof(Animation), typeof(MapScroll));
        Engine.Run(4.1f);
        Assert.True(effect == null);
        // MapScroll raises the Background clip's speed to 1.1 within 4.1 s.
        Assert.Equal(1.1f, map.GetComponent<Animation>()["Background"].speed, 3);

        // Even with time frozen, a step puts the moved wall back at (0, -4.2, 0).
        GameObject.Find("wall").transform.position = new Vector3(1, 1, 0);
        Time.timeScale = 0;
        Engine.Step();
        Assert.Equal(new Vector3(0, -4.2f, 0), GameObject.Find("wall").transform.position);
    }
}
