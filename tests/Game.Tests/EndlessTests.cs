/*
 * Drives the endless stage through the engine. The constructor hands Build to the engine, so each
 * Engine.Load of "Stage1_Endless" rebuilds the scene and refills the fields the tests then read.
 * Tests move time forward with Step, Run and Send, then check the spawner, the wave banner, the
 * hero and the wall's defence and end state. Field reads the spawner's private interval, count and
 * current set by reflection. Each test loads the level before touching any field, since the fields
 * stay null until Build has run.
 */
using System;
using System.Linq;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class EndlessTests : Scene
{
    GameObject player, boss1;
    DestroyZone_Endless zone;
    PlayerState_Endless hero;
    RandomEnemy_Endless waves;
    Wave_Endless banner;
    /// <summary>
    /// Monster set names, each registered under "Prefabs/Monsters/". The theory rows pair wave 0
    /// with Slime, 1 with Hood, 3 with Swamp and 6 with Bug, which fits Sets[wave % 4], e.g. 6 % 4
    /// = 2 gives Bug.
    /// </summary>
    static readonly string[] Sets = { "Slime", "Hood", "Bug", "Swamp" };

    /// <summary>
    /// Installing Build here makes every Engine.Load in a test build this scene. The store is
    /// initialized so that StoreInventory can be used in the continue test.
    /// </summary>
    public EndlessTests()
    {
        Engine.BuildLevel = Build;
        SoomlaStore.Initialize(new GameStoreAssets());
    }

    /// <summary>`Stage1_Endless` as its scene holds it: the endless wall, hero, continue popup,
    /// the wave spawner with its four boss prefabs, the banner, and the monster sets registered
    /// for Resources.</summary>
    void Build(string level)
    {
        // Templates hang under this inactive parent, so the monsters, bosses and shot are not live
        // until a clone is made from them.
        var prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        player = Make("Player_BS", null, typeof(Animator), typeof(PlayerMove), typeof(PlayerState_Endless));
        player.transform.position = new Vector3(20, -3, 0);
        Wire(player.GetComponent<PlayerMove>());
        hero = player.GetComponent<PlayerState_Endless>();
        hero.CameraPosition = GameObject.Find("Main Camera").transform;
        // The hero's array fields get three wired objects each, and its single fields get one.
        Wire(hero, 3);
        var wall = Make("wall", null, typeof(BoxCollider2D));
        wall.transform.position = new Vector3(0, -4.2f, 0);
        zone = wall.AddComponent<DestroyZone_Endless>();
        zone.wall = wall.transform;
        Wire(zone);
        Make("Continue", null, typeof(ContinuePop_Endless));
        Make("SuppoterPos1", Make("Suppoter_Panel"), typeof(BoxCollider), typeof(SuppoterDB));
        Make("BG_daygrass", null, typeof(AudioSource));

        // Each set registers two templates, named set+0 and set+1. Gravity is off and
        // destroyPosition is -6, below the wall at y = -4.2.
        foreach (var set in Sets)
            Engine.Register("Prefabs/Monsters/" + set, Enumerable.Range(0, 2).Select(i =>
            {
                var m = Make(set + i, prefabs, typeof(Enemymanager), typeof(iTweenEvent), typeof(Rigidbody2D));
                m.rigidbody2D.gravityScale = 0;
                m.GetComponent<Enemymanager>().moveSpeed = 3;
                m.GetComponent<Enemymanager>().scale = Vector3.one;
                m.GetComponent<Enemymanager>().destroyPosition = -6;
                return (UnityEngine.Object)m;
            }).ToArray());
        waves = Make("Monster_normal", null, typeof(BoxCollider2D), typeof(RandomEnemy_Endless)).GetComponent<RandomEnemy_Endless>();
        waves.GetComponent<BoxCollider2D>().size = new Vector2(6, 1);
        waves.bossWarning = Widget("Warning");
        // The warning starts hidden. J19 treats it turning on as the point where a wave's monsters
        // are done.
        waves.bossWarning.SetActive(false);
        var types = new[] { typeof(Chapter1_Boss_Endless), typeof(Chapter2_Boss_Endless), typeof(Chapter3_Boss_Endless), typeof(Chapter4_Boss_Endless) };
        // Boss templates go in wave order, Boss01 to Boss04. Each is tagged Boss so its live clone
        // can be found by tag, and its array fields are wired with six entries.
        waves.BossObject = types.Select((t, i) =>
        {
            var b = Widget(i == 1 ? "Boss02" : "Boss0" + (i + 1), prefabs, t);
            b.tag = "Boss";
            Wire((Component)b.GetComponent(t), 6);
            return b;
        }).ToArray();
        boss1 = waves.BossObject[0];
        boss1.GetComponent<Chapter1_Boss_Endless>().bossShot = Make("Shot", prefabs, typeof(Chapter1_Shot_Endless), typeof(Rigidbody2D));

        banner = Make("Wave", null, typeof(TweenPosition), typeof(Wave_Endless)).GetComponent<Wave_Endless>();
        banner.GetComponent<TweenPosition>().enabled = false;
        Wire(banner);
    }

    /// <summary>
    /// Reads a private instance field of the spawner by name. If the name is wrong, GetField
    /// returns null and this call throws.
    /// </summary>
    object Field(string name) { return typeof(RandomEnemy_Endless).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(waves); }

    [Fact]
    public void J19_WaveSpawnsItsSet_BossClearStartsNextWaveWithBanner()
    {
        // Follows a whole first wave: the countdown, fifty Slime spawns, the boss warning, the
        // fight and clear, then the next wave's banner and Hood spawns.
        Engine.Load("Stage1_Endless");
        Engine.Run(1.6f);
        Assert.Equal("ingamenum_3", banner.waveCount.spriteName);
        Engine.Run(4.2f);
        Assert.False(banner.waveText.activeSelf);
        // Clones are added to a set on every frame, so each spawned monster counts once even if it
        // is gone before the loop ends. The 4000-step cap ends the loop if the warning never
        // shows.
        var seen = new System.Collections.Generic.HashSet<GameObject>();
        for (int i = 0; i < 4000 && !waves.bossWarning.activeSelf; i++)
        {
            Engine.Step();
            foreach (var o in Engine.Objects) if (o.name.EndsWith("(Clone)") && o.GetComponent<Enemymanager>() != null) seen.Add(o);
        }
        Assert.Equal(50, seen.Count);
        Assert.All(seen, o => Assert.StartsWith("Slime", o.name));
        Engine.Run(4.6f);
        Assert.False(waves.bossWarning.activeSelf);
        var boss = GameObject.FindGameObjectWithTag("Boss");
        Assert.Equal("Boss01(Clone)", boss.name);
        Assert.True(boss.activeInHierarchy);

        boss.GetComponent<Chapter1_Boss_Endless>().bossPattern = 3; // as after its third sweep
        Engine.Run(2.5f);
        // boss == null uses Unity's overloaded equality, which is true once the object has been
        // destroyed.
        Assert.True(boss == null);
        Assert.Equal(0, waves.BossClear);
        Assert.Equal(1, waves.WaveCount);
        // After the clear these are the wave 1 values, the same as the wave 1 row of
        // WaveSetsIntervalAndCount.
        Assert.Equal(0.96f, (float)Field("SpawnTime"), 3);
        Assert.Equal(60, (int)Field("MaxCount"));
        Assert.True(banner.waveText.activeSelf);
        Engine.Run(1.6f);
        Assert.Equal("ingamenum_3", banner.waveCount.spriteName);
        Engine.Run(3f);
        Assert.Equal("go", banner.waveCount.spriteName);
        Engine.Run(4.5f);
        Assert.StartsWith("Hood", Engine.Objects.First(o => o.name.EndsWith("(Clone)") && o.GetComponent<Enemymanager>() != null).name);
    }

    /// <summary>
    /// The rows fit an interval of 1 - 0.04 * wave and a count of 50 + 10 * wave. For example, wave
    /// 6 gives 1 - 0.24 = 0.76 and 50 + 60 = 110.
    /// </summary>
    [Theory]
    [InlineData(0, "Slime", 1.0f, 50)]
    [InlineData(1, "Hood", 0.96f, 60)]
    [InlineData(3, "Swamp", 0.88f, 80)]
    [InlineData(6, "Bug", 0.76f, 110)]
    public void WaveSetsIntervalAndCount(int wave, string set, float interval, int count)
    {
        Engine.Load("Stage1_Endless");
        // One step runs start-up first, so the wave count set here is not the one start-up leaves,
        // and WaveSet is then sent by hand.
        Engine.Step();
        waves.WaveCount = wave;
        Engine.Send(waves.gameObject, "WaveSet");
        Assert.All((GameObject[])Field("spawnObject"), o => Assert.StartsWith(set, o.name));
        Assert.Equal(interval, (float)Field("SpawnTime"), 3);
        Assert.Equal(count, (int)Field("MaxCount"));
    }

    [Fact]
    public void EndlessScoresGold_DefenceOutFreezes_ContinueWithSquidThenLose()
    {
        Engine.Load("Stage1_Endless");
        Engine.Step();
        var monster = Make("M");
        monster.layer = LayerMask.NameToLayer("Monster");
        monster.AddComponent<Rigidbody2D>();
        var coin = Make("Coin");
        coin.layer = LayerMask.NameToLayer("Gold");
        // Each Monster hit adds a fresh collider to the same object and passes it to the hero's
        // trigger. Seven hits give combo 7 and score 9, and the single Gold hit adds one gold both
        // on the hero and in the saved CurrentGold.
        for (int i = 0; i < 7; i++) Engine.Send(player, "OnTriggerEnter2D", monster.AddComponent<BoxCollider2D>());
        Engine.Send(player, "OnTriggerEnter2D", coin.AddComponent<BoxCollider2D>());
        Assert.Equal(7, hero.combo);
        Assert.Equal(9, hero.score);
        Assert.Equal(1, hero.goldCount);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentGold"));

        // With one squid in stock, dropping defence to 0 stops time for the continue popup.
        // Y_button spends the squid, restores defence to 5 and sets timeScale back to 1.
        StoreInventory.GiveItem("currency_SQUID", 1);
        zone.cur_defencePoint = 0;
        Engine.Run(0.04f);
        Assert.Equal(0, Time.timeScale);
        Engine.Send(GameObject.Find("Continue"), "Y_button");
        Assert.Equal(5, zone.cur_defencePoint);
        Assert.Equal(0, StoreInventory.GetItemBalance("currency_SQUID"));
        Assert.Equal(1, Time.timeScale);
        // A second drop to 0, with no squid left, shows the lose panel.
        zone.cur_defencePoint = 0;
        Engine.Step();
        Assert.True(zone.lose.activeSelf && zone.isLose);
        (zone._chapter, zone._stage) = (1, 1);
        // After a loss, an end marker clone at y = -5.5 must neither show the win panel nor grant
        // EXP. Compare EndlessEndMarkerWinsOnce.
        Make("EnemyEnd(Clone)").transform.position = new Vector3(0, -5.5f, 0);
        Engine.Step();
        Assert.False(zone.win.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetFloat("EXP"));
    }

    [Fact]
    public void EndlessEndMarkerWinsOnce()
    {
        Engine.Load("Stage1_Endless");
        Engine.Step();
        (zone._chapter, zone._stage) = (1, 1);
        // Without a loss, the same marker on chapter 1 stage 1 shows the win panel within 0.1 s
        // and saves EXP 7.
        Make("EnemyEnd(Clone)").transform.position = new Vector3(0, -5.5f, 0);
        Engine.Run(0.1f);
        Assert.True(zone.win.activeSelf);
        Assert.Equal(7, PlayerPrefs.GetFloat("EXP"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void EachEndlessBossCountsItsClearWhenItDies(int wave)
    {
        Engine.Load("Stage1_Endless");
        Engine.Step();
        // The wave's boss template is cloned without a parent and activated by hand. Each branch
        // below then pushes that boss toward its end in its own way.
        var boss = (GameObject)UnityEngine.Object.Instantiate(waves.BossObject[wave], new Vector3(0, 3, 0), Quaternion.identity);
        boss.SetActive(true);
        Engine.Run(0.5f);
        var type = new[] { typeof(Chapter1_Boss_Endless), typeof(Chapter2_Boss_Endless), typeof(Chapter3_Boss_Endless), typeof(Chapter4_Boss_Endless) }[wave];
        var script = boss.GetComponent(type);
        var animator = boss.GetComponent<Animator>();
        if (wave == 0) Engine.Send(boss, "BossAttck"); // the idle clip's event, before the last pattern
        if (wave == 0) type.GetField("bossPattern").SetValue(script, 3);
        if (wave == 1)
        {
            type.GetField("bossHP").SetValue(script, 2); // two hits within 0.2 s, the second one kills
            var hits = Enumerable.Range(0, 2).Select(i => Make("Hit" + i, null, typeof(BoxCollider2D))).ToArray();
            foreach (var hit in hits) { hit.layer = LayerMask.NameToLayer("Boss_Shot"); Engine.Send(boss, "OnTriggerEnter2D", hit.GetComponent<Collider2D>()); }
        }
        if (wave == 3)
        {
            var b = (Chapter4_Boss_Endless)script;
            Engine.Send(boss, "BlueAttck");
            Assert.Equal(1, b.bossShot_B.transform.eulerAngles.z); // aimed at Mark's column 0
            Engine.Send(boss, "BossAttck"); // a red pattern's end removes Mark
            Engine.Step();
            Engine.Send(boss, "BlueAttck");
            Engine.Send(boss, "IdleCount");
            Engine.Send(boss, "IdleCount");
            Engine.Run(0.5f); // the splash pattern has placed its marks
            b.bossHP = 0;
        }
        // Chapter 3's arm array is replaced with six empty slots before time runs on.
        if (wave == 2) type.GetField("bossArm").SetValue(script, new GameObject[6]);
        Engine.Run(0.5f);
        if (wave == 0) Assert.Equal((int)STAGE1.ATTCK, animator.GetInteger("State"));
        if (wave == 1) Engine.Send(boss, "Win");
        Engine.Run(2f);
        if (wave == 3) Assert.Equal((int)STAGE4.DIE, animator.GetInteger("State"));
        Engine.Run(3f);
        // Every boss must end up destroyed, with BossClear at 0, and leave no bossHited or mark
        // clones behind.
        Assert.Equal(0, waves.BossClear);
        Assert.True(boss == null);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "bossHited(Clone)" || o.name == "mark(Clone)");
    }
}
