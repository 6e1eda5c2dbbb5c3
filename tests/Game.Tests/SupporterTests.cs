/*
 * Tests supporter cards on a battle stage. Build attaches each card's script to its prefab in
 * SuppoterManager. Equip writes the chosen cards to PlayerPrefs and opens Stage1_1. TapColumn
 * places a card by pointer x and returns the newest root-level card clone, and Drop puts the
 * battle's enemy prefab at a point. Tests then run simulated time and check positions, HP, zone
 * defence points and hero flags.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SupporterTests : Battle
{
    /// <summary>
    /// The SuppoterDB on SuppoterPos1, read for its placement flags Pos1–Pos5, mer_Pos5 and i.
    /// </summary>
    SuppoterDB columns;

    /// <summary>The stage with SuppoterManager, each supporter prefab with its script.</summary>
    protected override void Build(string level)
    {
        base.Build(level);
        // The Respawn tag lets lookups by that tag reach the spawner.
        spawner.tag = "Respawn";
        var manager = Supporters();
        // Pairs card numbers with scripts. Cards 25, 11 and 21 all use UseUp.
        var scripts = new[] { (3, typeof(DefenseStyle)), (7, typeof(Dealer)), (2, typeof(Troubadour)), (17, typeof(CastingStyle)),
            (10, typeof(LittleBoom)), (14, typeof(Card_014)), (25, typeof(UseUp)), (11, typeof(UseUp)), (21, typeof(UseUp)), (12, typeof(BlackSmith)) };
        foreach (var (card, type) in scripts) Wire((Component)manager.Suppoter[card].AddComponent(type), 3);
        manager.Suppoter[14].AddComponent<MissileProcess>();
        manager.Suppoter[17].AddComponent<Animator>();
        // Three runes with a 1 s delay match the caster test, where three runes are gone after 1.1
        // s.
        manager.Suppoter[17].GetComponent<CastingStyle>().magicRuneCount = 3;
        manager.Suppoter[17].GetComponent<CastingStyle>()._delayTime = 1;
        manager.Suppoter[17].GetComponent<CastingStyle>().magicRune = Make("Rune", prefabs, typeof(MagicRune_Effect));
        manager.Suppoter[17].GetComponent<CastingStyle>().magicRune.GetComponent<MagicRune_Effect>().effect = Make("RuneBlast", prefabs);
        manager.Suppoter[25].GetComponent<UseUp>().intervalMax = 1;
        // The boom zone starts off, so its activation is visible.
        manager.Suppoter[10].GetComponent<LittleBoom>().boomZone.SetActive(false);
    }

    void Equip(params string[] cards)
    {
        // Card0, Card1 and so on are filled in argument order. The prefs are written before Open
        // so the stage starts with them.
        for (int i = 0; i < cards.Length; i++) PlayerPrefs.SetString("Card" + i, cards[i]);
        maxCount = 0;
        checkEnd = false;
        Open("Stage1_1");
        // The player is moved to x 20, outside the −2…2 column range these tests place cards in.
        player.transform.position = new Vector3(20, -3, 0);
        columns = GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>();
    }

    /// <summary>Taps the supporter panel at a screen x, as the player places a card.</summary>
    GameObject TapColumn(float fraction)
    {
        // The pointer x is a fraction of the screen width, and y is fixed at 100.
        Engine.PointerPosition = new Vector3(UnityEngine.Screen.width * fraction, 100, 0);
        int before = Engine.Objects.Count(o => o.name.EndsWith("(Clone)"));
        Engine.Send(columns.gameObject, "Suppoter_Set");
        Engine.Step();
        // Only root-level Card_ clones count, and the last one is taken. When a tap places
        // nothing, this returns the card placed before.
        return Engine.Objects.LastOrDefault(o => o.name.StartsWith("Card_") && o.name.EndsWith("(Clone)") && o.transform.parent == null);
    }

    GameObject Drop(float x, float y)
    {
        // Enemies are dropped as copies of the battle's enemy prefab.
        return (GameObject)UnityEngine.Object.Instantiate(enemy, new Vector3(x, y, 0), Quaternion.identity);
    }

    [Fact]
    public void J16_EquippedCardsArePlacedOnceInTheTappedColumn()
    {
        Equip("Card_003", "Card_007", "Card_002");
        // A tap at 0.1 of the width places the first equipped card at x −2, y −3.5.
        var first = TapColumn(0.1f);
        Assert.Equal("Card_003(Clone)", first.name);
        Assert.Equal(new Vector3(-2, -3.5f, 0), first.transform.position);
        Assert.True(columns.Pos1);
        // Tapping the same column again places nothing new, so the earlier clone comes back.
        Assert.Same(first, TapColumn(0.15f));
        Assert.Equal(1, columns.i);
        // The dealer at 0.9 sets _isDealer. While it stands, one coin adds 5 gold.
        var dealer = TapColumn(0.9f);
        Assert.Equal("Card_007(Clone)", dealer.name);
        Assert.Equal(2f, dealer.transform.position.x);
        Assert.True(hero._isDealer);
        var coin = Prefab("Coin", "Gold", -1).GetComponent<Collider2D>();
        Engine.Send(player, "OnTriggerEnter2D", coin);
        Assert.Equal(5, hero.goldCount);
        Assert.Equal(0f, TapColumn(0.5f).transform.position.x);
        // With three cards equipped, a fourth tap places nothing, and Pos4 stays false.
        TapColumn(0.7f);
        Assert.False(columns.Pos4);
        Assert.Null(SuppoterManager.instance.SuppoterCards[0].GetComponent<UISprite>().atlas);

        // An enemy dropped onto the dealer's column kills it within 1 s and clears _isDealer.
        Drop(2, -2);
        Engine.Run(1f);
        Assert.True(dealer == null);
        Assert.False(hero._isDealer);
        // Right after the death, Pos5 must not be set while mer_Pos5 is empty. The flag itself
        // clears by the next frame.
        Assert.False(columns.Pos5 && columns.mer_Pos5 == null);
        Engine.Step();
        Assert.False(columns.Pos5);
    }

    /// <summary>
    /// The width is split into five bands of 0.2, mapped to x −2, −1, 0, 1, 2. So 0.19 gives −2,
    /// 0.2 gives −1, 0.79 gives 1 and 0.8 gives 2.
    /// </summary>
    [Theory]
    [InlineData(0.0f, -2f)]
    [InlineData(0.19f, -2f)]
    [InlineData(0.2f, -1f)]
    [InlineData(0.5f, 0f)]
    [InlineData(0.79f, 1f)]
    [InlineData(0.8f, 2f)]
    public void ColumnByPointerX(float fraction, float x)
    {
        Equip("Card_003");
        Assert.Equal(x, TapColumn(fraction).transform.position.x);
    }

    /// <summary>
    /// Heal adds 2.5 with a cap of 5. From 1 it reaches 3.5, from 2.4 it reaches 4.9, and from 2.5
    /// or 4 it ends at 5.
    /// </summary>
    [Theory]
    [InlineData(1f, 3.5f)]
    [InlineData(2.4f, 4.9f)]
    [InlineData(2.5f, 5f)]
    [InlineData(4f, 5f)]
    public void HealRestoresHalfOrFull(float current, float after)
    {
        Equip("Card_017");
        var caster = TapColumn(0.5f).GetComponent<CastingStyle>();
        zone.cur_defencePoint = current;
        caster.Heal();
        Assert.Equal(after, zone.cur_defencePoint);
    }

    [Fact]
    public void SupportersTakeHitsHealAndDie()
    {
        Equip("Card_003", "Card_002", "Card_010");
        var guard = TapColumn(0.1f);
        var bard = TapColumn(0.5f);
        var boom = TapColumn(0.9f);
        // One enemy is dropped onto each column. Within 0.4 s the guard dies, defence rises from 1
        // to 3.5, the bard's HP reads 2 and the boom zone turns on.
        zone.cur_defencePoint = 1;
        Drop(-2, -2.2f);
        Drop(0, -2.2f);
        Drop(2, -2.2f);
        Engine.Run(0.4f);
        Assert.True(guard == null);
        Assert.Equal(3.5f, zone.cur_defencePoint);
        Assert.Equal(2, bard.GetComponent<Troubadour>().HP);
        Assert.True(boom.GetComponent<LittleBoom>().boomZone.activeSelf);
        Assert.Equal(1, Engine.Objects.Count(o => o.name == "SuppoterDeathEffect(Clone)"));
        // By 1 s the boom card is gone too, making two death effects.
        Engine.Run(0.6f);
        Assert.True(boom == null);
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "SuppoterDeathEffect(Clone)"));
    }

    [Fact]
    public void CasterSetsSuperStar_CastsRunesThatLeaveTheirEffect()
    {
        Equip("Card_017", "Card_012");
        var caster = TapColumn(0.5f);
        // Placing the caster sets _isSuperStar. Its hp dropping to 0 clears the flag again.
        Assert.True(hero._isSuperStar);
        Engine.Send(caster, "OffAnimator");
        Assert.False(caster.GetComponent<Animator>().enabled);
        Engine.Send(caster, "Casting");
        var runes = Engine.Objects.Where(o => o.name == "Rune(Clone)").ToArray();
        Assert.Equal(3, runes.Length);
        // The three runes must land within x −2…2 and y 0…4. Each one leaves a RuneBlast when it
        // goes, and the animator comes back on.
        Assert.All(runes, r => Assert.InRange(r.transform.position.x, -2f, 2f));
        Assert.All(runes, r => Assert.InRange(r.transform.position.y, 0f, 4f));
        Engine.Run(1.1f);
        Assert.All(runes, r => Assert.True(r == null));
        Assert.Equal(3, Engine.Objects.Count(o => o.name == "RuneBlast(Clone)"));
        Assert.True(caster.GetComponent<Animator>().enabled);

        zone.cur_defencePoint = 2;
        var smith = TapColumn(0.1f);
        // The blacksmith sits at the origin with its collider off. Three Repeat calls raise
        // defence from 2 to 4.5, and it is gone one frame later.
        Assert.Equal(Vector3.zero, smith.transform.position);
        Assert.False(smith.GetComponent<Collider2D>().enabled);
        for (int i = 0; i < 3; i++) Engine.Send(smith, "Repeat");
        Assert.Equal(4.5f, zone.cur_defencePoint);
        Engine.Step();
        Assert.True(smith == null);

        caster.GetComponent<CastingStyle>().hp = 0;
        Engine.Step();
        Assert.False(hero._isSuperStar);
    }

    [Fact]
    public void TimeFairyStopsAndRestartsSpawnersAndEnemies_AlchemistShieldsFilledColumns()
    {
        // Card_011 is the time fairy and Card_021 the alchemist.
        Equip("Card_003", "Card_011", "Card_021");
        TapColumn(0.1f);
        var a = Drop(1, 3);
        var fairy = TapColumn(0.5f);
        // The time fairy is placed at scale 1.5 and sets _isCheerLeader.
        Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), fairy.transform.localScale);
        Assert.True(hero._isCheerLeader);
        Engine.Send(fairy, "FairyOfTime");
        Engine.Send(fairy, "FairyOfTimeX");
        // The fairy's stop messages deactivate the spawner and disable enemy scripts, so the
        // enemy's y holds over 0.2 s. The restart messages enable both again.
        Assert.False(spawner.gameObject.activeSelf);
        Assert.False(a.GetComponent<Enemymanager>().enabled);
        float y = a.transform.position.y;
        Engine.Run(0.2f);
        Assert.Equal(y, a.transform.position.y);
        Engine.Send(fairy, "FairyOfTimeStop");
        Engine.Send(fairy, "FairyOfTimeStopX");
        Assert.True(spawner.gameObject.activeSelf && a.GetComponent<Enemymanager>().enabled);

        var alchemist = TapColumn(0.9f);
        Engine.Send(alchemist, "Alchemist");
        Engine.Send(alchemist, "Alchemist");
        var shields = Engine.Objects.Where(o => o.name == "weapon(Clone)").Select(o => o.transform.position.x).ToArray();
        // After two Alchemist messages, there is one shield at each filled column, x −2 and 0, and
        // none at the alchemist's own x 2.
        Assert.Equal(new[] { -2f, 0f }, shields);
        Engine.Send(fairy, "DestroyGameobject");
        Engine.Step();
        Assert.True(fairy == null);
    }

    [Fact]
    public void SwordFairySendsWeaponsUpThreeColumns()
    {
        Equip("Card_025");
        var fairy = TapColumn(0.5f);
        Engine.Run(3.2f);
        var weapons = Engine.Objects.Where(o => o.name == "weapon(Clone)").ToArray();
        // After 3.2 s, weapons are tweened toward x −2, 0 and 2 at y 15. The fairy is gone 1.1 s
        // later.
        Assert.Equal(new[] { -2f, 0f, 2f }, weapons.Select(w => w.GetComponent<TweenPosition>().to.x));
        Assert.All(weapons, w => Assert.Equal(15f, w.GetComponent<TweenPosition>().to.y));
        Engine.Run(1.1f);
        Assert.True(fairy == null);
    }

    [Fact]
    public void Card014PlacesCopiesEveryTenSeconds_RemovedWhenHpSpent()
    {
        Equip("Card_014");
        var launcher = TapColumn(0.5f);
        var hp = launcher.GetComponent<MissileProcess>();
        Engine.Run(10.1f);
        // After 10.1 s, HP is 2 and there is one Copy at y −3.5 in a column other than the
        // launcher's x 0. By 30.6 s there are three copies and the launcher is gone.
        Assert.Equal(2, hp.suppoterHP);
        var copy = Engine.Objects.Single(o => o.name == "Copy(Clone)");
        Assert.Equal(-3.5f, copy.transform.position.y);
        Assert.Contains(copy.transform.position.x, new[] { -2f, -1f, 1f, 2f });
        Engine.Run(20.5f);
        Assert.True(launcher == null);
        Assert.Equal(3, Engine.Objects.Count(o => o.name == "Copy(Clone)"));
    }

    [Fact]
    public void ArrowsReflectorsAndRacoonsActOnMonsters()
    {
        Equip();
        // A fixed seed makes the arrow outcomes repeat between runs.
        UnityEngine.Random.seed = 3;
        var sniper = Prefab("SniperArrow", "OurMissile", 0, typeof(ArrowMove));
        Wire(sniper.GetComponent<ArrowMove>());
        int killed = 0;
        for (int i = 0; i < 8; i++)
        {
            var target = Drop(i - 4, 2);
            target.GetComponent<Enemymanager>().hp = 5;
            target.GetComponent<Enemymanager>().destroyPosition = -2; // gone before the wall
            UnityEngine.Object.Instantiate(sniper, new Vector3(i - 4, 0, 0), Quaternion.identity);
            Engine.Run(0.3f);
            if (target == null) killed++;
        }
        // Each of eight targets with hp 5 takes one arrow. At least one must die and at least one
        // must survive.
        Assert.InRange(killed, 1, 7);

        var mirror = Make("Mirror", null, typeof(Reflection), typeof(BoxCollider2D));
        mirror.transform.position = new Vector3(0, 0, 0);
        var bounced = Drop(0.3f, 0.9f);
        var zig = Drop(-0.3f, 0.9f);
        zig.GetComponent<Enemymanager>().moveStyle = MOVESTYLE.ZIG;
        Engine.Run(0.1f);
        // The mirror must push a plain enemy to positive x velocity, while a ZIG-style enemy keeps
        // x velocity 0.
        Assert.True(bounced.rigidbody2D.velocity.x > 0);
        Assert.Equal(0f, zig.rigidbody2D.velocity.x);

        var left = Make("Racoon", null, typeof(Racoon_L));
        var right = Make("Racoon", null, typeof(Racoon_R));
        Engine.Run(1f);
        // The final 1 is decimal precision. After 1 s, each racoon is near x ∓3, and both are gone
        // by 1.4 s.
        Assert.Equal(-3f, left.transform.position.x, 1);
        Assert.Equal(3f, right.transform.position.x, 1);
        Engine.Run(0.4f);
        Assert.True(left == null && right == null);
    }

    [Fact]
    public void SkeletonNinjaAndStarsLiveTheirTime()
    {
        Equip();
        var skeleton = Make("Skeleton", null, typeof(BoxCollider2D), typeof(Skeleton));
        var walker = Make("Walker", null, typeof(Skeleton), typeof(Rigidbody2D));
        // Negative gravity sends the walker upward.
        walker.rigidbody2D.gravityScale = -10;
        var ninja = Make("Ninja", null, typeof(Ninja));
        ninja.GetComponent<Ninja>().boom = Make("Boom", prefabs, typeof(Ninja_Boom));
        var rune = Make("Rune", null, typeof(SuperStar_MR));
        Make("Star", null, typeof(SuperStar));
        Engine.Step();
        // SuperStar sets _isSuperStar on its first frame.
        Assert.True(hero._isSuperStar);
        Drop(0, 0.8f);
        Engine.Run(1.1f);
        Assert.True(rune == null);
        Assert.Equal(2, skeleton.GetComponent<Skeleton>().HP);
        Assert.True(walker == null);
        Engine.Run(1f);
        var boom = Engine.Objects.Single(o => o.name == "Boom(Clone)");
        Assert.InRange(boom.transform.position.x, -2f, 2f);
        Engine.Run(1.1f);
        Assert.True(boom == null);
        // With HP 0, the skeleton needs two frames to be destroyed.
        skeleton.GetComponent<Skeleton>().HP = 0;
        Engine.Step();
        Engine.Step();
        Assert.True(skeleton == null);

        var box = Make("Box", null, typeof(Box));
        var monster = Make("M", null, typeof(BoxCollider), typeof(Rigidbody2D));
        monster.layer = Layer("Monster");
        // The box takes three hits from a Monster-layer collider and is destroyed after the third.
        for (int hits = 1; hits <= 3; hits++)
        {
            Assert.True(box != null);
            Engine.Send(box, "OnTriggerEnter", monster.GetComponent<Collider>());
            Engine.Step();
        }
        Assert.True(box == null);
    }
}
