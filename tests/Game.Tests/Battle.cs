// Test helper: a `Stage{c}_{s}` scene as it holds the battle: camera, hero, wall, continue popup,
// supporter columns, a spawner with its enemy and end-marker prefabs (under an inactive holder),
// buttons and labels.
using System;
using System.Linq;
using Soomla.Store;
using UnityEngine;

public abstract class Battle : Scene
{
    protected GameObject prefabs, player, enemy, enemyEnd, gold;
    protected DestroyZone zone;
    protected PlayerState hero;
    protected RandomEnemy_nomal spawner;
    /// <summary>What the stage's spawner is set to, before the level loads.</summary>
    protected int maxCount = 3;
    protected float spawnTime = 1, spawnWidth = 6;
    protected bool checkEnd = true;

    protected Battle()
    {
        Engine.BuildLevel = Build;
        SoomlaStore.Initialize(new GameStoreAssets()); // as Intro did on the way here
    }

    /// <summary>
    /// The stub gives each new layer name the next number from 8, in order of first request, so
    /// compare against this method's result rather than a fixed number.
    /// </summary>
    protected static int Layer(string name) { return LayerMask.NameToLayer(name); }

    /// <summary>A prefab: kept under the inactive holder, on a layer, with a trigger box and, for
    /// a moving thing, a body.</summary>
    protected GameObject Prefab(string name, string layer, float gravity, params Type[] components)
    {
        // Under the inactive holder the template is never stepped or triggered by Physics2D, which
        // skips objects not active in the hierarchy.
        var go = Make(name, prefabs, components);
        go.layer = Layer(layer);
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        // A negative gravity means no body at all, as Supporters passes -1; 0 gives a body that
        // does not fall.
        if (gravity >= 0) go.AddComponent<Rigidbody2D>().gravityScale = gravity;
        return go;
    }

    protected virtual void Build(string level)
    {
        // Levels whose names start with neither Stage nor Tutor get nothing built.
        if (!level.StartsWith("Stage") && !level.StartsWith("Tutor")) return;
        prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        var camera = Make("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        // With the stub screen of 450 by 800 and orthographic size 5, the view spans y -5 to 5 and
        // x about -2.81 to 2.81 (5 * 450 / 800).
        camera.transform.position = new Vector3(0, 0, -10);
        // Make returns Bar, so its parent Loading is what gets switched off, leaving Bar inactive
        // in the hierarchy too.
        Make("Bar", Make("Loading", Make("LoadingScene")), typeof(UISlider)).transform.parent.gameObject.SetActive(false);

        player = Make("Player_BS", null, typeof(Animator), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(PlayerMove), typeof(PlayerState));
        player.layer = Layer("Player");
        player.transform.position = new Vector3(0, -3, 0);
        // Kinematic, so the stub step neither applies gravity nor moves it, yet its body still
        // lets its pairs with enemy colliders be tested.
        player.rigidbody2D.isKinematic = true;
        Wire(player.GetComponent<PlayerMove>());
        hero = player.GetComponent<PlayerState>();
        hero.CameraPosition = camera.transform;
        Wire(hero, 3);

        var wall = Make("wall", null, typeof(Wall));
        wall.layer = Layer("Wall");
        wall.transform.position = new Vector3(0, -4.2f, 0);
        // The box spans y -4.4 to -4.0 and x -5 to 5, wider than the visible width.
        wall.AddComponent<BoxCollider2D>().size = new Vector2(10, 0.4f);
        zone = wall.AddComponent<DestroyZone>();
        zone.wall = wall.transform;
        Wire(zone);
        Make("Continue", null, typeof(ContinuePop));
        // A 3D BoxCollider, the kind the stub Physics.Raycast finds; its default size is one unit.
        Make("SuppoterPos1", Make("Suppoter_Panel"), typeof(BoxCollider), typeof(SuppoterDB));
        Make("BG_daygrass", null, typeof(AudioSource));
        Wire(Make("Buttons").AddComponent<InGameButtonManager>());
        Wire(Make("UIGame").AddComponent<UIGameEvent>());

        gold = Prefab("Gold", "Gold", 1, typeof(Absorption));
        enemy = Prefab("Slime", "Monster", 0, typeof(Enemymanager), typeof(iTweenEvent));
        enemy.tag = "Enemy";
        var e = enemy.GetComponent<Enemymanager>();
        e.moveSpeed = 2;
        e.scale = Vector3.one;
        e.destroyPosition = -6;
        e.gold = e.SpCoin = gold;
        foreach (var name in new[] { "blood", "stun", "dieEffect", "mer_Hit", "twins" })
            typeof(Enemymanager).GetField(name).SetValue(e, Make(name, prefabs));
        enemyEnd = Make("EnemyEnd", prefabs, typeof(Enemymanager), typeof(iTweenEvent), typeof(Rigidbody2D));
        enemyEnd.rigidbody2D.gravityScale = 0;
        var end = enemyEnd.GetComponent<Enemymanager>();
        end.moveSpeed = 5;
        end.scale = Vector3.one;
        end.destroyPosition = -6;

        spawner = Make("Monster_normal", null, typeof(RandomEnemy_nomal)).GetComponent<RandomEnemy_nomal>();
        // At y 8 this spawn strip, spawnWidth wide and 1 tall, sits above the top of the view at y
        // 5.
        spawner.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(spawnWidth, 1);
        spawner.transform.position = new Vector3(0, 8, 0);
        spawner.normalEnemy = enemy;
        spawner.EnemyEnd = enemyEnd;
        // Copied once here, so changing maxCount or spawnTime after Open leaves this spawner as
        // built.
        spawner._maxCount = maxCount;
        spawner._SpawnTime = spawnTime;
        spawner.CheckEnd = checkEnd;
    }

    /// <summary>SuppoterManager with its three card slots and the 33 supporter prefabs named after
    /// their cards, each on the Suppoter layer.</summary>
    protected SuppoterManager Supporters()
    {
        var manager = Make("SuppoterManager").AddComponent<SuppoterManager>();
        manager.SuppoterCards = Enumerable.Range(0, 3).Select(i => Make("Slot" + i, null, typeof(UISprite))).ToArray();
        manager.cur_Suppoter = new GameObject[3];
        // Names run Card_000 to Card_032 (i = 7 gives Card_007); gravity -1 gives them no body.
        manager.Suppoter = Enumerable.Range(0, 33).Select(i => Prefab(string.Format("Card_{0:000}", i), "Suppoter", -1)).ToArray();
        return manager;
    }

    protected void Open(string level)
    {
        Engine.Load(level);
        Engine.Step();
    }

    /// <summary>
    /// Needs an active MainCamera: world (0, -3, 0), the hero's start, gives screen (225, 160, 10).
    /// </summary>
    protected static Vector3 Screen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }
}
