/*
 * Exercises the lobby shop through the Lobby base, where Open builds the lobby and Tap calls a
 * named handler on an object. Each test seeds PlayerPrefs and the Soomla StoreInventory, then taps
 * in the order the popups require. That order is a choice button, Pop_Y to confirm, and Pop_Y or
 * Shop_Y to dismiss or keep. The tests then check gold, squid balance, bag slots and popup text.
 * Popup texts are compared as exact strings, so any change in wording fails these tests.
 */
using System;
using System.Linq;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class ShopTests : Lobby
{
    /// <summary>
    /// The exact text of the normal-draw prompt and of the full-bag notice.
    /// </summary>
    const string Normal = "기본 용병을 뽑으시겠습니까?", Full = "용병 슬롯이 가득 찼습니다.";

    /// <summary>
    /// The revealed card's sprite name is how the tests learn which card was drawn.
    /// </summary>
    string Drawn { get { return main.RanCard.GetComponent<UISprite>().spriteName; } }

    [Fact]
    public void J6_NormalDrawChargesGold_ShopYStoresCardInFirstFreeSlot()
    {
        // A normal draw costs 500, so gold goes from 600 to 100. Slot 0 is already filled, so the
        // card must land in slot 1, the first free one.
        PlayerPrefs.SetInt("CurrentGold", 600);
        PlayerPrefs.SetString("merCard0", "Card_030");
        Open();
        Tap(main, "NormalCard");
        Assert.Equal(Normal, main.popUp_Label.text);
        Assert.Equal(0f, GameObject.Find("BoxLid").GetComponent<SpriteRenderer>().color.a);
        Tap(main, "Pop_Y");
        Assert.Equal(100, PlayerPrefs.GetInt("CurrentGold"));
        Assert.True(main.Mer_C.activeSelf);
        // Mer_C stays visible during the draw. After 3.1 s it hides and the drawn card is
        // revealed.
        Engine.Run(3.1f);
        Assert.False(main.Mer_C.activeSelf);
        Assert.True(main.RanCard.activeSelf);
        string card = Drawn;
        // The normal draw uses the same table as grade 1 in DrawTablesGiveOnlyTheirCards.
        Assert.Contains(card, new[] { "Card_000", "Card_001", "Card_002", "Card_003", "Card_004", "Card_015", "Card_022", "Card_027", "Card_028", "Card_029" });

        Tap(main, "Shop_Y");
        Assert.Equal(card, PlayerPrefs.GetString("merCard1"));
        Assert.Equal("", PlayerPrefs.GetString("merCard2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Collect"));
        // Substring(5) drops "Card_", so Card_015 gives "015", parsed as 15. That number keys
        // docSuppoter in PlayerPrefs and indexes merList.docSuppoter.
        int index = int.Parse(card.Substring(5));
        Assert.Equal(1, PlayerPrefs.GetInt("docSuppoter" + index));
        Assert.False(merList.docSuppoter[index].activeSelf);
        Assert.Equal(card, merList.merCard[1].GetComponent<UISprite>().spriteName);
        Assert.NotNull(merList.merCard[1].GetComponent<UISprite>().atlas);
        Assert.False(main.RanCard.activeSelf);
    }

    [Fact]
    public void J6_RefusalsChargeNothing_FullBagNoticeCloses()
    {
        // 400 gold is below the 500 cost. The refusal charges nothing, and a second Pop_Y closes
        // it.
        PlayerPrefs.SetInt("CurrentGold", 400);
        Open();
        Tap(main, "NormalCard");
        Tap(main, "Pop_Y");
        Assert.Equal("우리가게에 거지는 필요 없어 썩 꺼져!!", main.popUp_Label.text);
        Assert.Equal(400, PlayerPrefs.GetInt("CurrentGold"));
        Tap(main, "Pop_Y");
        Assert.False(main.popUp.activeSelf);

        // Two squid are refused for the legend draw. After one more, the draw succeeds and spends
        // all three, leaving a balance of 0.
        StoreInventory.GiveItem("currency_SQUID", 2);
        Tap(main, "LegendCard");
        Tap(main, "Pop_Y");
        Assert.Equal("아무리 돈이 많아도 오징어가 없으면 안돼요!", main.popUp_Label.text);
        StoreInventory.GiveItem("currency_SQUID", 1);
        Tap(main, "LegendCard");
        Tap(main, "Pop_Y");
        Assert.Equal(0, StoreInventory.GetItemBalance("currency_SQUID"));
        Assert.True(main.Mer_C.activeSelf);

        // Filling slots 0–7 fills the eight slots of an unexpanded bag, so the rare draw shows the
        // full notice.
        for (int i = 0; i < 8; i++) PlayerPrefs.SetString("merCard" + i, "Card_000");
        Tap(main, "RareCard");
        Tap(main, "Pop_Y");
        Assert.Equal(Full, main.popUp_Label.text);
        Tap(main, "Pop_Y");
        Assert.False(main.popUp.activeSelf);
    }

    /// <summary>
    /// Capacity grows by eight per ExpandBag level: 0 holds 8, 2 holds 24, and 5 holds 48. Level 6
    /// counts as full even with nothing stored.
    /// </summary>
    [Theory]
    [InlineData(0, 7, true)]
    [InlineData(0, 8, false)]
    [InlineData(2, 23, true)]
    [InlineData(2, 24, false)]
    [InlineData(5, 47, true)]
    [InlineData(6, 0, false)]
    public void BagFullCheckFollowsExpandBag(int expandBag, int filled, bool room)
    {
        PlayerPrefs.SetInt("ExpandBag", expandBag);
        for (int i = 0; i < filled; i++) PlayerPrefs.SetString("merCard" + i, "Card_000");
        // 5000 gold makes sure cost never decides these cases.
        PlayerPrefs.SetInt("CurrentGold", 5000);
        Open();
        Tap(main, "NormalCard");
        Tap(main, "Pop_Y");
        // Only whether the full notice appears is checked.
        Assert.Equal(room, main.popUp_Label.text != Full);
    }

    [Theory]
    [InlineData(1, "Card_000 Card_001 Card_002 Card_003 Card_004 Card_015 Card_022 Card_027 Card_028 Card_029")]
    [InlineData(2, "Card_008 Card_009 Card_010 Card_011 Card_012 Card_018 Card_019 Card_021 Card_031 Card_023 Card_024 Card_025")]
    [InlineData(3, "Card_005 Card_012 Card_016 Card_023 Card_024 Card_025 Card_030 Card_032 Card_006 Card_007 Card_014 Card_017 Card_020 Card_026")]
    public void DrawTablesGiveOnlyTheirCards(int grade, string table)
    {
        Open();
        // Grade is private and is set by reflection. It is set again before each tap, so every one
        // of the 300 draws runs at the tested grade.
        var gradeField = typeof(MainUIButton).GetField("Grade", BindingFlags.NonPublic | BindingFlags.Instance);
        var seen = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 300; i++)
        {
            gradeField.SetValue(main, grade);
            Tap(main, "ViewCard");
            seen.Add(Drawn);
        }
        // Assert.Subset(expected, actual) requires every seen card to belong to the grade's table.
        Assert.Subset(table.Split(' ').ToHashSet(), seen);
        // At least eight distinct cards in 300 draws catches a draw stuck on a few entries.
        Assert.True(seen.Count >= 8);
    }

    [Fact]
    public void J7_ExpandChargesByStep_RefusalKeepsBag_PagesShowEightSlots()
    {
        // The first expansion costs 500, taking gold from 600 to 100. The second costs 2000, which
        // 100 cannot cover, so the bag and gold stay unchanged.
        PlayerPrefs.SetInt("CurrentGold", 600);
        Open();
        Tap(main, "Expand");
        Tap(main, "Pop_Y");
        Assert.Equal("500골드가 차감됩니다. 동의하십니까.", main.popUp_Label.text);
        Tap(main, "Pop_Y");
        Assert.Equal(1, PlayerPrefs.GetInt("ExpandBag"));
        Assert.Equal(100, PlayerPrefs.GetInt("CurrentGold"));
        Assert.False(main.popUp.activeSelf);

        Tap(main, "Expand");
        Tap(main, "Pop_Y");
        Assert.Equal("2000골드가 차감됩니다. 동의하십니까.", main.popUp_Label.text);
        Tap(main, "Pop_Y");
        Assert.Equal("가방이 필요하면 돈을 더 가져 오라고!!", main.popUp_Label.text);
        Tap(main, "Pop_Y");
        Assert.False(main.popUp.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("ExpandBag"));
        Assert.Equal(100, PlayerPrefs.GetInt("CurrentGold"));

        // Each page shows eight slots. Page 2 enables slots 8–15 and hides slot 7, and paging back
        // reverses that.
        Tap(main, "MerRightButton");
        Assert.Equal("Page 2", main.BagNO.text);
        Assert.False(merList.merCard[7].GetComponent<UISprite>().enabled);
        Assert.True(merList.merCard[8].GetComponent<UISprite>().enabled && merList.merCard[15].GetComponent<Collider2D>().enabled);
        Tap(main, "MerLeftButton");
        Assert.Equal("Page 1", main.BagNO.text);
        Assert.True(merList.merCard[0].GetComponent<UISprite>().enabled);
        Assert.False(merList.merCard[8].GetComponent<Collider2D>().enabled);

        // At ExpandBag 5, further expansion is refused.
        PlayerPrefs.SetInt("ExpandBag", 5);
        Tap(main, "Expand");
        Tap(main, "Pop_Y");
        Assert.Equal("더 이상 가방을 확장할 수 없습니다", main.popUp_Label.text);
    }

    /// <summary>
    /// Squid-for-gold rates: 10 buys 10000, 50 buys 55000 and 100 buys 115000. The leftover is the
    /// starting squid minus the price, for example 120 − 100 = 20. With 5 squid, nothing changes
    /// and gold stays 0.
    /// </summary>
    [Theory]
    [InlineData("Cash_10", 12, "오징어 10개를 소비해 10,000골드를 구입합니다.", 2, 10000)]
    [InlineData("Cash_50", 50, "오징어 50개를 소비해 55,000골드를 구입합니다.", 0, 55000)]
    [InlineData("Cash_100", 120, "오징어 100개를 소비해 115,000골드를 구입합니다.", 20, 115000)]
    [InlineData("Cash_10", 5, "오징어를 구입후에 다시오세요.", 5, 0)]
    public void J11_SquidBuysGoldAtItsRate(string offer, int squid, string text, int squidLeft, int gold)
    {
        Open();
        StoreInventory.GiveItem("currency_SQUID", squid);
        Tap(main, "GoldPop");
        Assert.True(main.goldPop.activeSelf);
        // While the gold popup is open, the left lobby arrow's collider is off. Gold_Y must
        // restore it and the lobby map.
        Assert.False(main.mainArrow_L.GetComponent<Collider2D>().enabled);
        var cash = GameObject.Find("Cash");
        Tap(cash, offer);
        Assert.Equal(text, main.goldPopText.text);
        Assert.False(cash.activeSelf);
        Tap(main, "Gold_Y");
        Assert.Equal(squidLeft, StoreInventory.GetItemBalance("currency_SQUID"));
        Assert.Equal(gold, PlayerPrefs.GetInt("CurrentGold"));
        Assert.False(main.goldPop.activeSelf);
        Assert.True(main.mainArrow_L.GetComponent<Collider2D>().enabled && main.lobbyMap.activeSelf);
    }

    [Fact]
    public void J11_PanelsShowOneAtATime_CloseRestoresInput()
    {
        Open();
        Tap(main, "CashPop");
        Assert.True(main.cashPop.activeSelf);
        // Opening one panel hides the other. An open panel disables the main panel collider, the
        // lobby map and the grid buttons, and the X button closes every panel and restores all
        // three.
        Tap(main, "SetUpPop");
        Assert.False(main.cashPop.activeSelf);
        Assert.True(main.setupPop.activeSelf);
        Assert.False(main.mainPanel.GetComponent<Collider2D>().enabled || main.lobbyMap.activeSelf || main.gridButton[0].enabled);
        Tap(main, "Gold_CashPop_X");
        Assert.False(main.setupPop.activeSelf || main.goldPop.activeSelf || main.cashPop.activeSelf);
        Assert.True(main.mainPanel.GetComponent<Collider2D>().enabled && main.lobbyMap.activeSelf && main.gridButton[0].enabled);
    }

    [Fact]
    public void J12_EventCodeGivesSquidOnce_WrongCodeRefused()
    {
        Open();
        var cord = GameObject.Find("EventCord").GetComponent<EventCord>();
        Tap(cord, "Cord_button");
        Assert.True(cord.cordPop.activeSelf);
        // The lowercase code is refused, which shows codes are compared case-sensitively.
        cord.input.text = "riglda2558";
        Tap(cord, "Entering");
        Assert.Equal("올바른 코드를 입력해 주세요.", cord.infoText.text);
        cord.input.text = "RIGLDA2558";
        Tap(cord, "Change");
        Tap(cord, "Entering");
        Assert.Equal("RIGLDA2558", cord.cord);
        // An accepted code adds 10 squid and sets CordUse to 1. Entering it again is refused and
        // leaves the balance at 10.
        Assert.Equal(10, StoreInventory.GetItemBalance("currency_SQUID"));
        Assert.Equal(1, PlayerPrefs.GetInt("CordUse"));
        Tap(cord, "Entering");
        Assert.Equal("이미 사용된 코드 입니다", cord.infoText.text);
        Assert.Equal(10, StoreInventory.GetItemBalance("currency_SQUID"));
        Tap(cord, "Exit_CordPop");
        Assert.False(cord.cordPop.activeSelf);
    }
}
