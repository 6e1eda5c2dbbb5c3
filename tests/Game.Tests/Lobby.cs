// Test helper: the `Ui 1` lobby as its scene holds it, for the lobby jobs.
using System;
using System.Linq;
using UnityEngine;

public abstract class Lobby : Scene
{
    protected MainUIButton main;
    protected MerList merList;

    protected Lobby()
    {
        Engine.BuildLevel = Build;
        Soomla.Store.SoomlaStore.Initialize(new GameStoreAssets()); // as Intro did on the way here
    }

    protected virtual void Build(string level)
    {
        if (level != "Ui 1" && level != "Tutorial_Ui") return;
        var scroll = Make("Main Scroll View", null, typeof(UIScrollView), typeof(UIPanel));
        Widget("BoxLid");
        Widget("ButtonManager");
        Widget("muhanmode_0").GetComponent<BoxCollider2D>().enabled = false;
        var loading = Make("Loading", Make("LoadingScene"));
        Make("Bar", loading, typeof(UISprite), typeof(UISlider));
        loading.SetActive(false);

        main = Make("MainUI").AddComponent<MainUIButton>();
        main.springPanel = scroll.GetComponent<UIScrollView>();
        main.worldMap = Make("WorldMap", null, typeof(TweenScale), typeof(TweenPosition));
        for (int i = 1; i <= 4; i++) Make("Chapter" + i, main.worldMap, typeof(BoxCollider2D));
        main.gridPage = Make("GridPage");
        for (int i = 0; i < 8; i++) Make("Grid" + i, main.gridPage, typeof(BoxCollider2D));
        main.blink = Enumerable.Range(1, 10).Select(i => Widget("B" + i, null, typeof(ChapterButton))).ToArray();
        main.mainArrow_L = Widget("Arrow_L", null, typeof(Arrow_L));
        main.mainArrow_R = Widget("Arrow_R", null, typeof(Arrow_R));
        main.fixedUIArrow = new Collider2D[] { Widget("Fixed_L").GetComponent<BoxCollider2D>(), Widget("Fixed_R").GetComponent<BoxCollider2D>() };
        Wire(main, 4);

        merList = Make("MerList").AddComponent<MerList>();
        merList.springPanel = main.springPanel;
        merList.merCard = Enumerable.Range(0, 48).Select(i => Widget("Slot" + i, null, typeof(SuppoterCard))).ToArray();
        merList.docSuppoter = Enumerable.Range(0, 48).Select(i => Make(string.Format("Card_{0:000}", i))).ToArray();
        Wire(merList);

        Wire(Make("Sound").AddComponent<SoundManager>());
        Wire(Make("MapBox").AddComponent<MapBox>()).worldMap = main.worldMap;
        Wire(Make("InfoPanel").AddComponent<InfoPanel>(), 3);
        Wire(Widget("ShopBox").AddComponent<Shop_Box>()).springPanel = main.springPanel;
        Make("Dite", Make("DiteHead", null, typeof(TweenRotation)), typeof(UILabel), typeof(DiteSay));
        var cash = Make("Cash").AddComponent<CashButton>();
        cash.cashText = main.goldPopText;
        Wire(cash);
        Wire(Make("EventCord").AddComponent<EventCord>());
    }

    /// <summary>Starts the game on the lobby, as `Ui 1` loads after the intro.</summary>
    protected void Open(string level = "Ui 1")
    {
        Engine.Load(level);
        Engine.Step();
    }

    /// <summary>Presses a button: calls its method by name on the object, as NGUI does.</summary>
    protected static void Tap(Component target, string method) { Engine.Send(target.gameObject, method); }
    protected static void Tap(GameObject target, string method) { Engine.Send(target, method); }
}
