/*
 * Exercises the lobby's card screens: moving supporter cards between bag and equip slots, card
 * costs and the cost limit, enchanting two cards into a third for gold, and the card book's
 * tooltips. A slot's card is the sprite name on its UISprite and is saved under PlayerPrefs keys
 * such as merCard{n}, Card{n} and InchantCard{n}. Tests therefore seed those keys before Open and
 * read them back after each action. Input is replayed as the NGUI messages the widgets receive, or
 * as screen clicks for the book.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class CardTests : Lobby
{
    UISprite Sprite(GameObject go) { return go.GetComponent<UISprite>(); }
    GameObject Bag(int i) { return merList.merCard[i]; }
    GameObject EquipSlot(int i) { return main.equipBox.GetComponent<Equip>().equipCard[i]; }

    /// <summary>NGUI's drag: press on one slot, the pointer leaves it and crosses the target, the
    /// release goes to the pressed slot.</summary>
    void Drag(GameObject from, GameObject to)
    {
        Tap(from, "MouseDown");
        Tap(from, "OnDragOver");
        Tap(from, "OnDragOut1");
        Tap(to, "OnDragOver");
        Tap(from, "OnRelease");
    }

    [Fact]
    public void J8_DragMovesAndSwapsCards_SavesSlots_InfoShowsHeldCard()
    {
        PlayerPrefs.SetString("merCard2", "Card_003");
        PlayerPrefs.SetString("merCard5", "Card_008");
        Open();
        Engine.Step();
        // MouseDown puts the held card on the cursor and its description in Info_Label.
        Tap(Bag(2), "MouseDown");
        Assert.Equal("Card_003", Sprite(UICursor_Main.instance.gameObject).spriteName);
        Assert.Equal("내 집은 내가 지킨다!", GameObject.Find("Info_Label").GetComponent<UILabel>().text);
        Tap(Bag(2), "OnDragOver");
        Tap(Bag(2), "OnDragOut1");
        Tap(EquipSlot(0), "OnDragOver");
        Tap(Bag(2), "OnRelease");
        Assert.Equal("Card_003", Sprite(EquipSlot(0)).spriteName);
        // After the move to equip slot 0, the bag slot's sprite has no atlas and its key is
        // emptied, while Card0 holds the card.
        Assert.Null(Sprite(Bag(2)).atlas);
        Assert.Equal("", PlayerPrefs.GetString("merCard2"));
        Assert.Equal("Card_003", PlayerPrefs.GetString("Card0"));

        // Dropping onto a filled slot swaps: the equip slot gets Card_008, and bag slot 5 gets
        // Card_003 and keeps an atlas.
        Drag(Bag(5), EquipSlot(0));
        Assert.Equal("Card_008", PlayerPrefs.GetString("Card0"));
        Assert.Equal("Card_003", PlayerPrefs.GetString("merCard5"));
        Assert.NotNull(Sprite(Bag(5)).atlas);

        // Leaving the slot without crossing another puts the card back, so merCard5 is unchanged.
        Tap(Bag(5), "MouseDown");
        Tap(Bag(5), "OnDragOut1");
        Tap(Bag(5), "OnRelease");
        Assert.Equal("Card_003", PlayerPrefs.GetString("merCard5"));

        Sprite(Bag(7)).spriteName = null; // an empty slot whose card was picked up
        // Moving onto an empty bag slot saves the card under merCard7 and empties merCard5.
        Drag(Bag(5), Bag(7));
        Assert.Equal("Card_003", PlayerPrefs.GetString("merCard7"));
        Assert.Equal("", PlayerPrefs.GetString("merCard5"));
        Drag(Bag(7), Bag(7)); // out and back onto its own slot
        Assert.Equal("Card_003", PlayerPrefs.GetString("merCard7"));

        // Mer_Chra toggles the selection: the first tap turns the sprite red and hands it to the
        // cursor, the second turns it white.
        var pick = Widget("Pick", null, typeof(UIStorageSlot), typeof(aaaa));
        Tap(pick, "Mer_Chra");
        Assert.Equal(Color.red, Sprite(pick).color);
        Assert.Same(Sprite(pick), GameObject.Find("Cursor").GetComponent<UICursor>().mSprite);
        Tap(pick, "Mer_Chra");
        Assert.Equal(Color.white, Sprite(pick).color);
    }

    [Fact]
    public void J8_EquipOverCostLocksArrows_SwitchesBoxes()
    {
        // Three Card_006 cards at 15 each total 45, over the player cost of 11. Both arrows lock
        // and the label starts "45 / 11".
        for (int i = 0; i < 3; i++) PlayerPrefs.SetString("Card" + i, "Card_006");
        Open();
        main.springPanel.transform.localPosition = new Vector3(-450, 0, 0);
        Engine.Run(0.1f);
        Assert.Equal(15, EquipSlot(0).GetComponent<SuppoterCard>().cost);
        Assert.False(main.mainArrow_L.GetComponent<Collider2D>().enabled || main.mainArrow_R.GetComponent<Collider2D>().enabled);
        Assert.Equal("45 / 11\n총 코스트가 플레이어의 코스트를 넘을수 없습니다.", GameObject.Find("CostLabel").GetComponent<UILabel>().text);

        // The enchant button swaps the equip box for the enchant box, and the equip button brings
        // the equip box back.
        Tap(main, "GO_InchantBotton");
        Assert.False(main.equipBox.activeSelf);
        Assert.True(main.inchantBox.activeSelf);
        Tap(main, "GO_EquipBotton");
        Assert.True(main.equipBox.activeSelf);
    }

    /// <summary>
    /// The cost for each card name; an empty slot costs 0.
    /// </summary>
    [Theory]
    [InlineData("Card_003", 5)]
    [InlineData("Card_004", 7)]
    [InlineData("Card_013", 9)]
    [InlineData("Card_032", 11)]
    [InlineData("Card_026", 15)]
    [InlineData("", 0)]
    public void CardCosts(string card, int cost)
    {
        if (card != "") PlayerPrefs.SetString("merCard0", card);
        Open();
        Engine.Step();
        Assert.Equal(cost, Bag(0).GetComponent<SuppoterCard>().cost);
    }

    [Fact]
    public void J9_EnchantChargesAndDrawsIntoThirdSlot_ShortGoldRefused()
    {
        PlayerPrefs.SetString("InchantCard0", "Card_000");
        PlayerPrefs.SetInt("CurrentGold", 2000);
        Open();
        Tap(main, "GO_InchantBotton");
        Engine.Step();
        var inchant = GameObject.Find("Inchant_OK").GetComponent<Inchant_OK>();
        // With only one card placed, nothing is charged and both arrows stay enabled.
        Tap(inchant, "InchantButton"); // one card only: not ready
        Engine.Step();
        Assert.True(main.mainArrow_L.GetComponent<Collider2D>().enabled && main.mainArrow_R.GetComponent<Collider2D>().enabled);
        Sprite(inchant.InchantCard[1]).atlas = merList.cardAtlas;
        Sprite(inchant.InchantCard[1]).spriteName = "Card_001";
        Engine.Step();
        // Once the second card is set, the info shows the 3000 gold fee. At 2000 gold the press is
        // refused and the gold is unchanged.
        Assert.Equal("합성에는 3000골드의 비용이 소비 됩니다.", inchant.Info.text);
        Tap(inchant, "InchantButton");
        Assert.Equal("골드가 부족 합니다.", inchant.Info.text);
        Assert.Equal(2000, PlayerPrefs.GetInt("CurrentGold"));

        PlayerPrefs.SetInt("CurrentGold", 3000);
        // Exactly 3000 gold is accepted, leaving 0, and Mer_C is shown.
        Tap(inchant, "InchantButton");
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentGold"));
        Assert.True(inchant.Mer_C.activeSelf);
        Engine.Run(3.1f);
        // After 3.1 s the third slot holds a random card matching RanCard. Inchant_Y saves it,
        // empties slot 0 and marks its book entry; for example, "Card_012" gives Substring(5)
        // "012" and docSuppoter12.
        string card = Sprite(inchant.InchantCard[2]).spriteName;
        Assert.StartsWith("Card_0", card);
        Assert.Equal(card, Sprite(inchant.RanCard).spriteName);
        Tap(inchant, "Inchant_Y");
        Assert.Equal(card, PlayerPrefs.GetString("InchantCard2"));
        Assert.Equal("", PlayerPrefs.GetString("InchantCard0"));
        Assert.Equal(1, PlayerPrefs.GetInt("docSuppoter" + int.Parse(card.Substring(5))));
        Assert.False(inchant.RanCard.activeSelf);
    }

    [Theory]
    [InlineData("Card_000", 0.87, 0.93, 0.005, 0.04)]
    [InlineData("Card_001", 0.77, 0.83, 0.015, 0.05)]
    public void EnchantGradeOddsBySameOrDifferentCards(string second, double low1, double high1, double low3, double high3)
    {
        PlayerPrefs.SetString("InchantCard0", "Card_000");
        PlayerPrefs.SetString("InchantCard1", second);
        Open();
        Tap(main, "GO_InchantBotton");
        Engine.Step();
        var inchant = GameObject.Find("Inchant_OK").GetComponent<Inchant_OK>();
        // The private grade field is read by reflection after each press.
        var grade = typeof(Inchant_OK).GetField("grade", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        // Seed 7 makes the draws repeatable. Each of the 2000 presses resets the gold and both
        // atlases so it runs a full enchant.
        UnityEngine.Random.seed = 7;
        var counts = new int[4];
        for (int i = 0; i < 2000; i++)
        {
            PlayerPrefs.SetInt("CurrentGold", 3000);
            Sprite(inchant.InchantCard[0]).atlas = Sprite(inchant.InchantCard[1]).atlas = merList.cardAtlas;
            Tap(inchant, "InchantButton");
            counts[(int)grade.GetValue(inchant)]++;
        }
        // Two Card_000 give grade 1 in 87 to 93 % and grade 3 in 0.5 to 4 %. Card_000 with
        // Card_001 gives 77 to 83 % and 1.5 to 5 %.
        Assert.InRange(counts[1] / 2000.0, low1, high1);
        Assert.InRange(counts[3] / 2000.0, low3, high3);
    }

    /// <summary>
    /// A click is a press, one step and a release.
    /// </summary>
    void Click(Vector3 screen)
    {
        Engine.Press(screen);
        Engine.Step();
        Engine.Release();
    }

    [Fact]
    public void J10_BookUnlocksFoundCards_ClickTogglesPopupsByColumn()
    {
        PlayerPrefs.SetInt("docSuppoter3", 1);
        PlayerPrefs.SetInt("docSuppoter4", 1);
        Open();
        Engine.Step();
        var book = GameObject.Find("Bookshelf").GetComponent<Q_PanelOpen>();
        // 33 tooltips exist. Found entries 3 and 4 have their docSuppoter objects inactive, while
        // unfound entry 5's stays active.
        Assert.Equal(33, book.tooltips.Count(t => t != null));
        Assert.Equal("ToolTip003", book.tooltips[3].name);
        Assert.False(merList.docSuppoter[3].activeSelf);
        Assert.True(merList.docSuppoter[5].activeSelf);
        var tip3 = book.tooltips[3].GetComponent<ToolTip>();
        var tip4 = book.tooltips[4].GetComponent<ToolTip>();
        Assert.Equal("doc_003", tip3.popupImg.spriteName);

        // Clicks are by screen column. x = 25 opens tooltip 3's popup as 1_popup at local (25,
        // 350). x = 225 closes it and opens 4's as 2_popup, and again closes it. x = 375, over
        // unfound 5, opens nothing.
        Click(new Vector3(25, 600, 0));
        Assert.True(tip3.popUp.activeSelf);
        Assert.Equal("1_popup", tip3.popUp.GetComponent<UISprite>().spriteName);
        Assert.Equal(new Vector3(25, 350, 0), tip3.popUp.transform.localPosition);
        Click(new Vector3(225, 600, 0));
        Assert.False(tip3.popUp.activeSelf);
        Assert.True(tip4.popUp.activeSelf);
        Assert.Equal("2_popup", tip4.popUp.GetComponent<UISprite>().spriteName);
        Click(new Vector3(225, 600, 0));
        Assert.False(tip4.popUp.activeSelf);
        Click(new Vector3(375, 600, 0));
        Assert.False(book.tooltips[5].GetComponent<ToolTip>().popUp.activeSelf);

        // RanTooltip takes the card name from spName; for example, Card_012 gives doc_012.
        var ran = Widget("RanTip", null, typeof(RanTooltip)).GetComponent<RanTooltip>();
        ran.spName = Sprite(main.RanCard);
        ran.spName.spriteName = "Card_012";
        Engine.Step();
        Assert.Equal("doc_012", Sprite(ran.gameObject).spriteName);
        // There is no assert: the test passes if the toolTip message runs without throwing.
        Engine.Send(Make("Mer", null, typeof(Mer_111)), "toolTip", ran.spName);
    }
}
