// Test helper: the `Ui 1` lobby as its scene holds it, for the lobby jobs.
using System;
using System.Linq;
using UnityEngine;

public abstract class Lobby : Scene
{
    /// <summary>
    /// Both are set by Build. Tests reach the main buttons and the card list through them.
    /// </summary>
    protected MainUIButton main;
    protected MerList merList;

    /// <summary>
    /// Every Engine.Load goes through Build. The store is set up before any scene, so squid
    /// balances can be given and read.
    /// </summary>
    protected Lobby()
    {
        Engine.BuildLevel = Build;
        Soomla.Store.SoomlaStore.Initialize(new GameStoreAssets()); // as Intro did on the way here
    }

    protected virtual void Build(string level)
    {
        // Only Ui 1 and Tutorial_Ui get the lobby. Any other level name, such as a stage loaded
        // from the map, loads an empty scene.
        if (level != "Ui 1" && level != "Tutorial_Ui") return;
        var scroll = Make("Main Scroll View", null, typeof(UIScrollView), typeof(UIPanel));
        Widget("BoxLid");
        Widget("ButtonManager");
        // The endless-mode button's collider starts off. J5 checks that it is turned on once the
        // map opens with MUHAN saved as 1.
        Widget("muhanmode_0").GetComponent<BoxCollider2D>().enabled = false;
        // The loading bar waits inactive under LoadingScene. J5 finds it by path, which
        // GameObject.Find can do only once it is active.
        var loading = Make("Loading", Make("LoadingScene"));
        Make("Bar", loading, typeof(UISprite), typeof(UISlider));
        loading.SetActive(false);

        main = Make("MainUI").AddComponent<MainUIButton>();
        main.springPanel = scroll.GetComponent<UIScrollView>();
        main.worldMap = Make("WorldMap", null, typeof(TweenScale), typeof(TweenPosition));
        for (int i = 1; i <= 4; i++) Make("Chapter" + i, main.worldMap, typeof(BoxCollider2D));
        main.gridPage = Make("GridPage");
        for (int i = 0; i < 8; i++) Make("Grid" + i, main.gridPage, typeof(BoxCollider2D));
        // Ten stage buttons, B1 to B10. J5 reads their colliders to see which stages are open.
        main.blink = Enumerable.Range(1, 10).Select(i => Widget("B" + i, null, typeof(ChapterButton))).ToArray();
        main.mainArrow_L = Widget("Arrow_L", null, typeof(Arrow_L));
        main.mainArrow_R = Widget("Arrow_R", null, typeof(Arrow_R));
        main.RanCard = Widget("RanCard");
        main.shopFade = Widget("ShopFade");
        main.fixedUIArrow = new Collider2D[] { Widget("Fixed_L").GetComponent<BoxCollider2D>(), Widget("Fixed_R").GetComponent<BoxCollider2D>() };

        merList = Make("MerList").AddComponent<MerList>();
        merList.springPanel = main.springPanel;
        // Forty-eight card slots, matched by forty-eight bookshelf cards named Card_000 to
        // Card_047.
        merList.merCard = Enumerable.Range(0, 48).Select(i => Widget("Slot" + i, null, typeof(SuppoterCard))).ToArray();
        var shelf = Make("Bookshelf");
        merList.docSuppoter = Enumerable.Range(0, 48).Select(i => Make(string.Format("Card_{0:000}", i), shelf)).ToArray();
        // Cards sit in rows of three at x = -200, 0 and 150, with each row 100 units below the
        // last, starting at y = 300. Card 47 is column 47 % 3 = 2 of row 15, so it lands at (150,
        // -1200).
        for (int i = 0; i < 48; i++) merList.docSuppoter[i].transform.localPosition = new Vector3(new[] { -200, 0, 150 }[i % 3], 300 - 100 * (i / 3), 0);
        Wire(merList);

        // The tooltip is a template under an inactive parent. The bookshelf's Q_PanelOpen gets it
        // as mer_Button, along with a UI camera of orthographic size 400.
        var prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        var tip = Make("ToolTip", prefabs, typeof(ToolTip), typeof(BoxCollider), typeof(UIEventTrigger));
        tip.tag = "ToolTip";
        tip.GetComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        tip.GetComponent<ToolTip>().popUp = Make("Pop", tip, typeof(UISprite));
        tip.GetComponent<ToolTip>().popupImg = Make("Img", tip, typeof(UISprite)).GetComponent<UISprite>();
        tip.GetComponent<ToolTip>().popupImg.atlas = Make("Atlas", tip).AddComponent<UIAtlas>();
        tip.GetComponent<ToolTip>().popUp.SetActive(false);
        var book = shelf.AddComponent<Q_PanelOpen>();
        book.mer_Button = tip;
        book.rayCamera = Make("UICamera", null, typeof(Camera)).GetComponent<Camera>();
        book.rayCamera.orthographicSize = 400;

        Make("Cursor", null, typeof(UISprite), typeof(UICursor), typeof(UICursor_Main));
        Make("Info_Label", null, typeof(UILabel), typeof(Info_Label));
        Make("CardText", null, typeof(SuppoterCardManager));
        main.equipBox = Make("EquipBox");
        var equip = main.equipBox.AddComponent<Equip>();
        equip.equipCard = Enumerable.Range(0, 3).Select(i => Widget("Equip" + i, main.equipBox, typeof(SuppoterCard))).ToArray();
        equip.Info_Label = Make("CostLabel", null, typeof(UILabel)).GetComponent<UILabel>();
        main.inchantBox = Make("InchantBox");
        var inchant = Widget("Inchant_OK", main.inchantBox, typeof(Inchant_OK)).GetComponent<Inchant_OK>();
        inchant.InchantCard = Enumerable.Range(0, 3).Select(i => Widget("Inchant" + i, main.inchantBox, typeof(SuppoterCard))).ToArray();
        inchant.RanCard = main.RanCard;
        inchant.shopFade = main.shopFade;
        // main and inchant are wired only after their fields are set by hand, because Wire skips
        // fields that already hold a value. main's arrays get four entries, one per chapter button
        // checked in J5.
        Wire(main, 4);
        Wire(inchant);

        Wire(Make("Sound").AddComponent<SoundManager>());
        // Wire returns the script, so a field can be set on the same line.
        Wire(Make("MapBox").AddComponent<MapBox>()).worldMap = main.worldMap;
        Wire(Make("InfoPanel").AddComponent<InfoPanel>(), 3);
        Wire(Widget("ShopBox").AddComponent<Shop_Box>()).springPanel = main.springPanel;
        Make("Dite", Make("DiteHead", null, typeof(TweenRotation)), typeof(UILabel), typeof(DiteSay));
        var cash = Make("Cash").AddComponent<CashButton>();
        // This is read after Wire(main, 4) has run, so the cash button gets the object that was
        // wired into main.
        cash.cashText = main.goldPopText;
        Wire(cash);
        Wire(Make("EventCord").AddComponent<EventCord>());
    }

    /// <summary>Starts the game on the lobby, as `Ui 1` loads after the intro.</summary>
    protected void Open(string level = "Ui 1")
    {
        // One step after loading lets start-up code run before a test reads the lobby.
        Engine.Load(level);
        Engine.Step();
    }

    /// <summary>Presses a button: calls its method by name on the object, as NGUI does.</summary>
    protected static void Tap(Component target, string method) { Engine.Send(target.gameObject, method); }
    protected static void Tap(GameObject target, string method) { Engine.Send(target, method); }
}
