/*
 * Plays each chapter's boss stage through the Battle base class. Build adds a BossSpawn, the
 * chapter's boss with its script and shot prefabs, and a supporter in column 1, with the boss left
 * inactive. Appear then runs the spawn sequence until the boss shows. Tests drive the bosses by
 * sending their messages (IdleCount, Win, RedAttck, BossAttck) and stepping with RunUntil, which
 * records shot clones by name so counts survive the shots being destroyed. Shot2 and the missile
 * test check single projectiles against the hero and the wall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : Battle
{
    GameObject boss, warning, helper;
    /// <summary>
    /// Shot clones seen by RunUntil. The set counts each clone once however many frames it lives
    /// and keeps it after destruction, when Unity reports it as null.
    /// </summary>
    readonly HashSet<GameObject> shots = new HashSet<GameObject>();

    /// <summary>A boss stage: no end marker; BossSpawn with the chapter's boss (inactive), its
    /// warning and a supporter standing in column 1.</summary>
    protected override void Build(string level)
    {
        // Boss stages end on the boss's death, so the end-marker check is turned off before the
        // base build runs.
        checkEnd = false;
        base.Build(level);
        // The hero starts out of the shots' way at x = 20.
        player.transform.position = new Vector3(20, -3, 0);
        var spawn = Make("BossSpawn").AddComponent<BossSpawn>();
        // A spawn time of 1 means Appear finds the warning active after 1.1 s.
        spawn._SpawnTime = 1;
        warning = spawn.bossWarning = Widget("Warning");
        spawn.SuppoterDeath_EF = Make("Poof", prefabs);
        // The chapter digit comes from the level name; for example, "Stage3_9" gives '3', boss
        // "Boss03" and the Chapter3_Boss script.
        char chapter = level[5];
        boss = spawn.Boss = Widget(chapter == '2' ? "Boss02" : "Boss0" + chapter);
        boss.tag = "Boss";
        boss.layer = Layer("Boss");
        boss.transform.position = new Vector3(0, 3, 0);
        boss.GetComponent<BoxCollider2D>().size = new Vector2(1, 0.4f);
        var shot = Prefab("Shot", "Boss_Shot", 1, typeof(SpriteRenderer));
        shot.tag = "Boss_Shot";
        // In chapter 1 the shot gets Chapter1_Shot, and the boss gets shot angle 50 and angle rate
        // 5.
        if (chapter == '1') Wire(Boss<Chapter1_Boss>()).bossShot = shot;
        if (chapter == '1') { shot.AddComponent<Chapter1_Shot>(); boss.GetComponent<Chapter1_Boss>().shotAngle = 50; boss.GetComponent<Chapter1_Boss>().shotAngleRate = 5; }
        if (chapter == '2')
        {
            var b = Boss<Chapter2_Boss>();
            // Four named shot prefabs with gravity off and the Boss_Shot layer and tag. bossShot_3
            // is the one Shot2 clones.
            var named = new[] { "boss02_object_1", "boss02_object_2", "boss02_object_3", "boss02_object_4" }.Select(n =>
            {
                var s = Make(n, prefabs, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(Chapter2_Shot));
                s.rigidbody2D.gravityScale = 0;
                s.layer = Layer("Boss_Shot");
                s.tag = "Boss_Shot";
                return s;
            }).ToArray();
            (b.bossShot, b.bossShot_1, b.bossShot_2, b.bossShot_3) = (named[0], named[1], named[2], named[3]);
            // Five empty slots, which the chapter 2 test reads as the boss's row of coloured
            // shots.
            b.bossShot_Pos = new GameObject[5];
            Wire(b);
            foreach (var s in named) Wire(s.GetComponent<Chapter2_Shot>());
        }
        if (chapter == '3')
        {
            var b = Boss<Chapter3_Boss>();
            b.bossShot = shot;
            b.player = player;
            // Six arms, each with a child named Real, whose position the chapter 3 test knocks
            // away.
            b.bossArm = Enumerable.Range(0, 6).Select(i => Widget("Arm" + i, boss)).ToArray();
            b.realBossArm = b.bossArm.Select(a => Make("Real", a)).ToArray();
            Wire(b);
        }
        if (chapter == '4')
        {
            var b = Boss<Chapter4_Boss>();
            b.mark = Make("Mark", prefabs);
            b.Splash = Make("Splash", prefabs, typeof(Chapter4_Shot));
            b.Mark_Destroy = new GameObject[4];
            b.player = player;
            Wire(b, 6);
            // Both beams start hidden; the chapter 4 test expects RedAttck to show the red one.
            b.bossShot_R.SetActive(false);
            b.bossShot_B.SetActive(false);
        }
        boss.SetActive(false);
        // The helper stands in column 1, and Appear expects the boss spawn to destroy it with one
        // Poof.
        helper = Make("Helper", null, typeof(BoxCollider2D));
        helper.transform.position = new Vector3(-2, -3.5f, 0);
        var columns = GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>();
        columns.mer_Pos1 = helper;
        columns.Pos1 = true;
    }

    /// <summary>The boss script, its win screen being the stage's.</summary>
    T Boss<T>() where T : Component
    {
        var script = boss.AddComponent<T>();
        // T is only known as a Component, so its public field win is set by reflection.
        typeof(T).GetField("win").SetValue(script, zone.win);
        return script;
    }

    /// <summary>Runs frames, noting every shot made, until the condition holds or time is up.</summary>
    void RunUntil(Func<bool> done, float seconds, string shotName = "Shot(Clone)")
    {
        // The loop allows seconds / FrameTime steps and stops early once done returns true.
        for (int i = 0; i < seconds / Engine.FrameTime && !done(); i++)
        {
            Engine.Step();
            foreach (var o in Engine.Objects) if (o.name == shotName) shots.Add(o);
        }
    }

    void Appear(string level, int stage = 9)
    {
        // The saved stage, 9 unless given, and chapter 1 decide the EXP and progress checked after
        // a win.
        PlayerPrefs.SetInt("Stage", stage);
        PlayerPrefs.SetInt("Chapter", 1);
        maxCount = 0;
        Open(level);
        Engine.Run(1.1f);
        Assert.True(warning.activeSelf);
        Assert.False(boss.activeSelf);
        // Within four more seconds the helper is gone, one Poof is left, the slot collider is off
        // and the warning is hidden. The boss then appears within 0.6 s.
        Engine.Run(4f);
        Assert.True(helper == null);
        Assert.Single(Engine.Objects, o => o.name == "Poof(Clone)");
        Assert.False(GameObject.Find("SuppoterPos1").GetComponent<Collider>().enabled);
        Assert.False(warning.activeSelf);
        Engine.Run(0.6f);
        Assert.True(boss.activeSelf);
    }

    /// <summary>
    /// Sends evt to the boss the given number of times.
    /// </summary>
    void Send(string evt, int times = 1) { for (int i = 0; i < times; i++) Engine.Send(boss, evt); }

    [Fact]
    public void J17_Chapter1_SingleShotsThenThreeSweepsThenDies()
    {
        Appear("Stage1_9");
        var b = boss.GetComponent<Chapter1_Boss>();
        // During the first second the boss makes 4 to 6 single shots, and any still alive are
        // below y = 2.1, under the boss at 3.
        RunUntil(() => false, 1f);
        Assert.InRange(shots.Count, 4, 6);
        Assert.All(shots.Where(s => s), s => Assert.True(s.transform.position.y < 2.1f));
        for (int pattern = 1; pattern <= 3; pattern++)
        {
            // Six IdleCount messages move the boss to its next pattern, and each sweep adds 56 or
            // 57 shots.
            Send("IdleCount", 6);
            int before = shots.Count;
            RunUntil(() => b.bossPattern == pattern, 20f);
            Assert.Equal(pattern, b.bossPattern);
            Assert.InRange(shots.Count - before, 56, 57);
        }
        // After the third sweep the boss dies on its own, giving 13 EXP, chapter 2, stage 0, and
        // no shots a second later.
        RunUntil(() => !boss, 5f);
        Assert.True(boss == null);
        Assert.True(zone.win.activeSelf);
        Assert.Equal(13, PlayerPrefs.GetFloat("EXP"));
        Assert.Equal(2, PlayerPrefs.GetInt("Chapter"));
        Assert.Equal(0, PlayerPrefs.GetInt("Stage"));
        Engine.Run(1f);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Shot(Clone)");
    }

    [Fact]
    public void J17_Chapter2_PatternsFireShots_DeathThenWinSavesProgress()
    {
        PlayerPrefs.SetInt("Level", 50); // defence 10: red shots reach the wall while it runs
        Appear("Stage2_5", 5);
        var b = boss.GetComponent<Chapter2_Boss>();
        // From pattern 0, one IdleCount leads to pattern 1, which fires a single object_1 at (0,
        // 2, 0).
        Send("IdleCount");
        RunUntil(() => b.bossPattern == 1, 2f, "boss02_object_1(Clone)");
        Assert.Single(shots);
        Assert.Equal(new Vector3(0, 2, 0), shots.Single().transform.position);
        // Patterns set by hand skip ahead: 4 to 5 fires object_2, and 7 to 8 lays the coloured
        // row.
        b.bossPattern = 4;
        Send("IdleCount");
        shots.Clear();
        RunUntil(() => b.bossPattern == 5, 3f, "boss02_object_2(Clone)");
        Assert.Equal(5, b.bossPattern);
        b.bossPattern = 7;
        Send("IdleCount");
        RunUntil(() => b.bossPattern == 8, 5f);
        Assert.Equal(8, b.bossPattern);
        // The row must alternate red and cyan across its five slots, starting with either colour.
        var row = b.bossShot_Pos.Select(s => s.GetComponent<SpriteRenderer>().color).ToArray();
        Assert.True(row.SequenceEqual(new[] { Color.red, Color.cyan, Color.red, Color.cyan, Color.red })
            || row.SequenceEqual(new[] { Color.cyan, Color.red, Color.cyan, Color.red, Color.cyan }));

        // HP 0 switches the animator to DIE within one step. Win then removes the boss within 0.8
        // s and saves 10 EXP and stage 6, up from 5.
        b.bossHP = 0;
        Engine.Step();
        Assert.Equal((int)STAGE2.DIE, b.animator.GetInteger("State"));
        Send("Win");
        Engine.Run(0.8f);
        Assert.True(boss == null);
        Assert.True(zone.win.activeSelf);
        Assert.Equal(10, PlayerPrefs.GetFloat("EXP"));
        Assert.Equal(6, PlayerPrefs.GetInt("Stage"));
    }

    [Fact]
    public void Chapter2_ShotColours_RedBouncesToBossCyanCostsDefence()
    {
        Appear("Stage2_5", 5);
        var b = boss.GetComponent<Chapter2_Boss>();
        // A red shot touching the hero at x = 1 bounces at (-3, 15) and reaches the boss: HP 19,
        // defence unchanged at 5.
        Shot2(Color.red, new Vector3(1, -2, 0));
        Assert.Equal(new Vector2(-3, 15), last.rigidbody2D.velocity);
        RunUntil(() => !last, 1f);
        Assert.Equal(19, b.bossHP);
        Assert.Equal(5, zone.cur_defencePoint);

        // A cyan shot on the hero is destroyed at once and costs one defence, 5 to 4.
        Shot2(Color.cyan, new Vector3(0, -2.5f, 0));
        Assert.True(last == null);
        Assert.Equal(4, zone.cur_defencePoint);

        // At the wall's height, red costs 1 and stays, while cyan is destroyed and costs nothing.
        foreach (var (colour, cost) in new[] { (Color.red, 1), (Color.cyan, 0) })
        {
            float before = zone.cur_defencePoint;
            var s = Shot2(colour, new Vector3(3, -4.2f, 0), onPlayer: false);
            Assert.Equal(before - cost, zone.cur_defencePoint);
            Assert.Equal(cost == 0, s == null);
        }
    }

    GameObject last;
    /// <summary>A shot of the given colour, made away from everything, then put where it touches
    /// the hero or the wall on the next step.</summary>
    GameObject Shot2(Color colour, Vector3 at, bool onPlayer = true)
    {
        // The hero is put at y = -3 under the shot unless the wall is the target.
        if (onPlayer) player.transform.position = new Vector3(at.x, -3, 0);
        var prefab = boss.GetComponent<Chapter2_Boss>().bossShot_3;
        // The shot is made at x = 10, away from the hero and the wall, and stepped once before it
        // is coloured and moved. The second step brings the contact.
        last = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(10, 0, 0), Quaternion.identity);
        Engine.Step();
        last.GetComponent<SpriteRenderer>().color = colour;
        last.transform.position = at;
        Engine.Step();
        return last;
    }

    [Fact]
    public void J17_Chapter3_MeteorsThenArmsUntilAllAreGone()
    {
        Appear("Stage3_9");
        var b = boss.GetComponent<Chapter3_Boss>();
        RunUntil(() => false, 1f);
        // In the first second, 2 to 4 meteors fall at x = -1, 1 or the hero's x of 20.
        Assert.InRange(shots.Count, 2, 4);
        Assert.All(shots.Where(s => s), s => Assert.Contains(s.transform.position.x, new[] { -1f, 1f, 20f }));
        for (int arm = 0; arm < 6; arm++)
        {
            var real = b.realBossArm[arm].transform;
            // The first two real arms are knocked down and the rest sideways, 7 units in local
            // space.
            real.localPosition = arm < 2 ? new Vector3(0, -7, 0) : new Vector3(-7, 0, 0); // knocked away
            Send("IdleCount", 6);
            // Six IdleCount messages lead to each arm being removed within six seconds.
            RunUntil(() => b.bossArm[arm] == null, 6f);
            Assert.True(b.bossArm[arm] == null);
        }
        // With all arms gone the boss dies, giving 25 EXP and chapter 4.
        RunUntil(() => !boss, 4f);
        Assert.True(zone.win.activeSelf);
        Assert.Equal(25, PlayerPrefs.GetFloat("EXP"));
        Assert.Equal(4, PlayerPrefs.GetInt("Chapter"));
    }

    [Fact]
    public void J17_Chapter4_MarksSplashesBeamThenRandomPatternsThenDies()
    {
        Appear("Stage4_5", 5);
        var b = boss.GetComponent<Chapter4_Boss>();
        Send("IdleCount", 2);
        // Two IdleCount messages lead to pattern 1 after four splashes, all destroyed by then.
        RunUntil(() => b.bossPattern == 1, 3f, "Splash(Clone)");
        Assert.Equal(4, shots.Count);
        Assert.All(shots, s => Assert.True(s == null));
        for (int pattern = 2; pattern <= 6; pattern++)
        {
            Send("IdleCount", 2);
            RunUntil(() => b.bossPattern == pattern, 4f);
            Assert.Equal(pattern, b.bossPattern);
        }
        Assert.InRange(b.Mark.transform.position.x, -2f, 2f);
        Send("RedAttck");
        Assert.True(b.bossShot_R.activeSelf);
        // Mark x from -2 to 2 indexes the beam angle table at x + 2; for example, a mark at x = 0
        // expects 1°.
        Assert.Equal(new[] { -15f, -7f, 1f, 10f, 17f }[(int)b.Mark.transform.position.x + 2], b.bossShot_R.transform.eulerAngles.z);
        Send("BossAttck");
        // BossAttck hides the red beam again.
        Assert.False(b.bossShot_R.activeSelf);
        Send("IdleCount", 2);
        RunUntil(() => b.bossPattern == 7, 6f);
        Assert.Equal(7, b.bossPattern);
        // Waits up to 40 s for a pattern's marks, so the killing blow lands while they are down.
        RunUntil(() => Engine.Objects.Any(o => o.name == "Mark(Clone)"), 40f);
        b.bossHP = 0; // the last hit lands while a pattern's marks are down
        Engine.Run(2.5f);
        Assert.Equal((int)STAGE4.DIE, boss.GetComponent<Animator>().GetInteger("State"));
        // The dead boss leaves no marks, sets MUHAN to 1 and saves 20 EXP and stage 6.
        RunUntil(() => !boss, 60f);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Mark(Clone)");
        Assert.True(zone.win.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("MUHAN"));
        Assert.Equal(20, PlayerPrefs.GetFloat("EXP"));
        Assert.Equal(6, PlayerPrefs.GetInt("Stage"));
    }

    [Fact]
    public void MissilesFallAtFiveAndEndAtTheWall()
    {
        maxCount = 0;
        Open("Stage1_1");
        // Missile and BlackMissile are each built bare on the Missile layer. At 0.2 s both fall at
        // (0, -5), and by 1.2 s both are gone without costing defence.
        var missiles = new[] { typeof(Missile), typeof(BlackMissile) }.Select(t =>
        {
            var m = Make(t.Name, null, typeof(Rigidbody2D), typeof(BoxCollider2D), t);
            m.rigidbody2D.gravityScale = 0;
            m.layer = Layer("Missile");
            return m;
        }).ToArray();
        Engine.Run(0.2f);
        Assert.All(missiles, m => Assert.Equal(new Vector2(0, -5), m.rigidbody2D.velocity));
        Engine.Run(1f);
        Assert.All(missiles, m => Assert.True(m == null));
        Assert.Equal(5, zone.cur_defencePoint);
    }
}
