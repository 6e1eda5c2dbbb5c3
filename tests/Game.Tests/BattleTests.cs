using System;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class BattleTests : Battle
{
    GameObject[] Enemies { get { return Engine.Objects.Where(o => o.name == "Slime(Clone)").ToArray(); } }

    [Fact]
    public void J14_EnemiesFallAcrossSpawner_WallCostsDefence_ZeroFreezesThenLoses()
    {
        maxCount = 6;
        Open("Stage1_3");
        player.transform.position = new Vector3(20, -3, 0);
        Engine.Run(1.1f);
        var first = Enemies.Single();
        Assert.InRange(first.transform.position.x, -3f, 3f);
        float y = first.transform.position.y;
        Engine.Run(0.5f);
        Assert.True(first.transform.position.y < y - 0.9f);
        for (int i = 0; i < 500 && zone.cur_defencePoint == 5; i++) Engine.Step();
        Assert.Equal(4, zone.cur_defencePoint);
        Engine.Step();
        Assert.Equal(0.8f, zone.hpBar.fillAmount, 3);
        Engine.Run(3f);
        Assert.Equal(0, zone.cur_defencePoint);
        Assert.Equal(0, Time.timeScale);
        var popup = GameObject.Find("Continue");
        Assert.NotNull(popup);
        Assert.True(player.GetComponent<PlayerMove>().playerPause);

        Engine.Send(popup, "N_button");
        Engine.Step();
        Assert.True(zone.lose.activeSelf && zone.isLose);
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameObject.Find("Suppoter_Panel/SuppoterPos1").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void J14_HeroFollowsPointer_BouncesEnemy_ComboScore_KillDropsGold()
    {
        maxCount = 1;
        spawnWidth = 2;
        PlayerPrefs.SetInt("CurrentGold", 100);
        Open("Stage1_3");
        spawner.CheckEnd = false;
        Engine.Run(1.1f);
        var slime = Enemies.Single();
        Engine.Press(Screen(player.transform.position));
        Engine.Step();
        Engine.PointerPosition = Screen(new Vector3(slime.transform.position.x, 0, 0));
        Engine.Step();
        Assert.Equal(Mathf.Clamp(slime.transform.position.x, -2.2f, 2.2f), player.transform.position.x, 2);
        for (int i = 0; i < 400 && slime; i++) Engine.Step();
        Assert.True(slime == null);
        Assert.Equal(2, hero.combo);
        Assert.Equal(2, hero.score);
        Assert.Equal("20", hero.scoreText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Score"));
        Assert.Equal(5, zone.cur_defencePoint);
        var coin = GameObject.Find("Gold(Clone)");
        for (int i = 0; i < 100 && coin; i++)
        {
            Engine.PointerPosition = Screen(coin.transform.position);
            Engine.Step();
        }
        Assert.Equal(3, hero.goldCount);
        Assert.Equal(103, PlayerPrefs.GetInt("CurrentGold"));
        Assert.Equal(3, PlayerPrefs.GetInt("TotalGold"));
        Assert.Equal(": 3", hero.goldText.text);
    }

    [Theory]
    [InlineData("Stage1_3", 3, 1, 8, 4, 1)]
    [InlineData("Stage1_3", 5, 1, 8, 5, 1)]
    [InlineData("Stage1_9", 9, 1, 11 + 2, 0, 2)]
    public void J14_EndMarkerPastWallWins_ExpAndProgress(string level, int stage, int chapter, int exp, int stageAfter, int chapterAfter)
    {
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
        zone._chapter = chapter;
        zone._stage = stage;
        zone.Exp();
        Assert.Equal(exp, PlayerPrefs.GetFloat("EXP"));
    }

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
        var monster = Prefab("M", "Monster", 0).GetComponent<Collider2D>();
        for (int i = 0; i < hits; i++) Engine.Send(player, "OnTriggerEnter2D", monster);
        Assert.Equal(hits, hero.combo);
        Assert.Equal(score, hero.score);
        Assert.Equal(hits > 14 ? "combo" + (hits >= 30 ? 3 : 2) : "combo1", hero.comboImage.GetComponent<UISprite>().spriteName.Substring(0, 6));
    }

    [Fact]
    public void EnemyMoveStyles()
    {
        maxCount = 0;
        Open("Stage1_1");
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
        float zigStart = zig.transform.position.x;
        Assert.InRange(Math.Abs(zigStart), 2.9f, 3f);
        Engine.Run(1f);
        Assert.Equal(2f, normal.transform.position.y, 1);
        Assert.Equal(0f, curve.rigidbody2D.gravityScale);
        curve.transform.position = new Vector3(1, 1.5f, 0); // where its path would have taken it
        Engine.Run(1f);
        Assert.InRange(dash.transform.position.y, 1.9f, 2f);
        Assert.InRange(-zigStart / 3 * zig.transform.position.x, 1.7f, 2.2f);
        Assert.Equal(4 - 1.5f * 2, zig.transform.position.y, 1);
        Assert.True(curve.GetComponent<iTweenEvent>().enabled);
        Assert.Equal(0.5f, curve.rigidbody2D.gravityScale);
        Engine.Run(0.5f);
        Assert.True(dash.transform.position.y < 0);
    }

    [Fact]
    public void J15_PauseFreezes_ContinueWithSquidRestoresDefence()
    {
        maxCount = 0;
        PlayerPrefs.SetInt("Level", 23);
        Open("Stage2_1");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentChapter"));
        var ui = GameObject.Find("UIGame");
        Engine.Send(ui, "OnPause");
        Assert.Equal(0, Time.timeScale);
        Assert.False(player.GetComponent<PlayerMove>().enabled);
        Assert.Equal(Vector3.zero, ui.GetComponent<UIGameEvent>().pausedText.transform.localPosition);
        Engine.Send(ui, "OnPause");
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameObject.Find("SuppoterPos1").GetComponent<BoxCollider>().enabled);

        StoreInventory.GiveItem("currency_SQUID", 1);
        zone.cur_defencePoint = 0;
        Engine.Run(0.04f);
        var popup = GameObject.Find("Continue");
        Engine.Send(popup, "Y_button");
        Assert.Equal(7, zone.cur_defencePoint);
        Assert.Equal(0, StoreInventory.GetItemBalance("currency_SQUID"));
        Assert.False(player.GetComponent<PlayerMove>().playerPause);
        Assert.Equal(1, Time.timeScale);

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
        Engine.Send(GameObject.Find("Continue"), "Y_button");
        Engine.Step();
        Assert.Equal(0, zone.cur_defencePoint);
        Assert.True(zone.lose.activeSelf);
    }

    [Theory]
    [InlineData("Stage1_4", "ReGame", "Stage1_4")]
    [InlineData("Stage1_4", "Out", "Ui 1")]
    [InlineData("Stage1_4", "Next1", "Stage1_5")]
    [InlineData("Stage3_9", "Next1", "Stage4_1")]
    public void J15_ResultButtonsLoadTheirLevel(string level, string button, string next)
    {
        maxCount = 0;
        Open(level);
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
        var buttons = GameObject.Find("Buttons").GetComponent<InGameButtonManager>();
        Engine.Send(buttons.gameObject, "Next1");
        Engine.Run(0.2f);
        Assert.True(buttons.infoPop.activeSelf);
        Assert.Equal("Stage4_9", Application.loadedLevelName);
    }
}
