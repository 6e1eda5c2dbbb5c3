/*
 * Runs the lobby jobs through the Lobby builder. Each test seeds PlayerPrefs or the store, opens
 * Ui 1, then taps buttons by method name and checks the UI and the saved values. Level and fill
 * follow the saved EXP. The profile follows the saved name, scores and gold, and the map follows
 * the saved chapter, stage and endless flag. Taps take effect at once, while tweens, animator
 * events and balance refreshes need Engine.Step or Engine.Run before they show.
 */
using System;
using System.Text;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class LobbyTests : Lobby
{
    /// <summary>
    /// Each row gives the saved EXP, the level that Open must save and show, and the level bar's
    /// fill. For example, 4 EXP is 40% into level 1, and 6637 is level 40 with a full bar.
    /// </summary>
    [Theory]
    [InlineData(4f, 1, 0.4f)]
    [InlineData(30f, 3, 0.333f)]
    [InlineData(6000f, 38, 0.731f)]
    [InlineData(6637f, 40, 1f)]
    public void LevelTable(float exp, int level, float fill)
    {
        PlayerPrefs.SetFloat("EXP", exp);
        Open();
        Assert.Equal(level, PlayerPrefs.GetInt("Level"));
        Assert.Equal(fill, main.levelBar.fillAmount, 3);
        Assert.Equal(level.ToString(), main.level.text);
    }

    [Fact]
    public void J2_ProfileShowsSavedValues_RefreshesBalances()
    {
        PlayerPrefs.SetFloat("EXP", 1811);
        // The name is saved as Base64 of its UTF-8 bytes, and both name labels must show it
        // decoded.
        PlayerPrefs.SetString("UserName", Convert.ToBase64String(Encoding.UTF8.GetBytes("홍길동")));
        PlayerPrefs.SetInt("Score", 15);
        PlayerPrefs.SetInt("BestScore", 9);
        PlayerPrefs.SetInt("TotalGold", 777);
        Open();
        Assert.Equal("25", main.mainLevel.text);
        Assert.Equal("홍길동", main.nameLable[0].text);
        Assert.Equal("홍길동", main.nameLable[1].text);
        // A saved Score of 15, above the BestScore of 9, raises BestScore to 15.
        Assert.Equal(": 150", main.bestScoreText.text);
        Assert.Equal(15, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal("777", main.totalGold.text);
        var info = GameObject.Find("InfoPanel").GetComponent<InfoPanel>();
        // At level 25 the first two ability icons show rank 1 and the third does not.
        Assert.Equal("skill1_1", info.Ability[0].spriteName);
        Assert.Equal("skill2_1", info.Ability[1].spriteName);
        Assert.NotEqual("skill3_1", info.Ability[2].spriteName);

        // Balances changed after opening show only after the next step.
        PlayerPrefs.SetInt("CurrentGold", 1234);
        StoreInventory.GiveItem("currency_SQUID", 7);
        Engine.Step();
        Assert.Equal("1234", main.currentGold.text);
        Assert.Equal("7", main.currentSquid.text);
    }

    [Fact]
    public void J3_ArrowsMoveRoomsWithinBounds_StateFollows_DiteSpeaks()
    {
        Open();
        Transform panel = main.springPanel.transform;
        Engine.Step();
        Assert.Equal(MainUIButton.IconState.IconState_LOBBY, main._state);
        string first = GameObject.Find("DiteHead/Dite").GetComponent<UILabel>().text;
        Assert.Equal("보스전에서는 용병을 사용할수 없어요.", first);

        // Each right tap moves the scroll 450 units left and sets the room state, the animator
        // State and the marker's x. A third tap at -900 stays put, offsets the clip by 900 and
        // turns the right arrow black.
        var expected = new[] { (-450f, MainUIButton.IconState.IconState_MER, 28f), (-900f, MainUIButton.IconState.IconState_DOC, 57f) };
        foreach (var (x, state, marker) in expected)
        {
            Tap(main.mainArrow_R, "Arrow_r");
            Engine.Step();
            Assert.Equal(x, panel.localPosition.x);
            Assert.Equal(state, main._state);
            Assert.Equal((int)state, main._animator.GetInteger("State"));
            Assert.Equal(marker, main.marker.transform.localPosition.x);
        }
        Tap(main.mainArrow_R, "Arrow_r");
        Engine.Step();
        Assert.Equal(-900f, panel.localPosition.x);
        Assert.Equal(new Vector2(900, 0), main.springPanel.GetComponent<UIPanel>().clipOffset);
        Assert.Equal(Color.black, main.mainArrow_R.GetComponent<UISprite>().color);

        // Five left taps from -900 pass -450, 0 and 450 to reach 900, the shop room. The fifth tap
        // stops at that bound and the left arrow turns black.
        for (int i = 0; i < 5; i++) Tap(main.mainArrow_L, "Arrow_l");
        Engine.Step();
        Assert.Equal(900f, panel.localPosition.x);
        Assert.Equal(MainUIButton.IconState.IconState_SHOP, main._state);
        Assert.Equal(1, GameObject.Find("ShopBox").GetComponent<Animator>().GetInteger("State"));
        var shop = GameObject.Find("ShopBox");
        // Sending ChestOpenEnd turns the box lid on, and within 0.25 s the shop box has shrunk to
        // zero.
        Engine.Send(shop, "ChestOpenEnd");
        Assert.True(shop.GetComponent<Shop_Box>().boxLid.enabled);
        Engine.Run(0.25f);
        Assert.Equal(Vector3.zero, shop.transform.localScale);
        Assert.Equal(Color.black, main.mainArrow_L.GetComponent<UISprite>().color);

        // Leaving the shop room restores the box's scale to 83.
        Tap(main.mainArrow_R, "Arrow_r");
        Engine.Step();
        Assert.Equal(new Vector3(83, 83, 1), GameObject.Find("ShopBox").transform.localScale);
        var wobble = GameObject.Find("DiteHead").GetComponent<TweenRotation>();
        // Dite's head starts wobbling about 5 s into the game and stops within 0.3 s. The loop is
        // capped at 250 steps of waiting.
        for (int i = 0; i < 250 && !wobble.enabled; i++) Engine.Step();
        Assert.True(wobble.enabled);
        Assert.InRange(Time.time, 4.9f, 5.1f);
        Engine.Run(0.3f);
        Assert.False(wobble.enabled);
    }

    [Fact]
    public void J4_SoundButtonsFlipSettingsCheckboxesAndMusic()
    {
        // Both sounds start on. Each button flips its pref and moves its checkbox alpha between 1
        // and 0.1. BGM also switches ButtonManager's AudioSource on and off.
        PlayerPrefs.SetInt("BGM", 1);
        PlayerPrefs.SetInt("SE", 1);
        Open();
        var sound = GameObject.Find("Sound").GetComponent<SoundManager>();
        var music = GameObject.Find("ButtonManager").GetComponent<AudioSource>();
        Tap(sound, "BGMButton");
        Assert.Equal(0, PlayerPrefs.GetInt("BGM"));
        Assert.Equal(0.1f, sound.BGMCK.alpha);
        Assert.False(music.enabled);
        Tap(sound, "SEButton");
        Assert.Equal(0, PlayerPrefs.GetInt("SE"));
        Assert.Equal(0.1f, sound.SECK.alpha);
        Tap(sound, "BGMButton");
        Tap(sound, "SEButton");
        Assert.Equal(1, PlayerPrefs.GetInt("BGM"));
        Assert.Equal(1, PlayerPrefs.GetInt("SE"));
        Assert.Equal(1f, sound.SECK.alpha);
        Assert.True(music.enabled);
    }

    [Fact]
    public void J5_MapUnlocksChapters_ChapterOpensStages_MarkerLoadsStage()
    {
        // Saved progress is chapter 2, stage 3, with endless mode unlocked.
        PlayerPrefs.SetInt("Chapter", 2);
        PlayerPrefs.SetInt("Stage", 3);
        PlayerPrefs.SetInt("MUHAN", 1);
        Open();
        Tap(main, "Main_StartButton");
        Assert.True(main.mapBox.activeSelf);
        Assert.False(main.mainArrow_L.GetComponent<Collider2D>().enabled && main.fixedUIArrow[0].enabled);
        // Only chapters up to the saved chapter are enabled, here chapters 1 and 2.
        Assert.Equal(new[] { true, true, false, false }, Array.ConvertAll(main.ChapterButton, c => c.enabled));
        Assert.True(GameObject.Find("muhanmode_0").GetComponent<Collider2D>().enabled);
        Tap(GameObject.Find("MapBox"), "MainMap_Open");
        Engine.Run(1f);
        Assert.Equal(Vector3.one, main.worldMap.transform.localScale);

        Tap(main, "Chapter2");
        Assert.Equal(2, main.chapterNumber);
        // Chapter 2 opens its stage buttons up to the saved stage 3. Chapter_ESC shuts them again.
        Assert.Equal(new[] { true, true, true, false }, Array.ConvertAll(main.blink[..4], b => b.GetComponent<Collider2D>().enabled));
        Tap(main, "Chapter_ESC");
        Assert.False(main.blink[0].GetComponent<Collider2D>().enabled);
        Assert.Equal(new[] { true, true, false, false }, Array.ConvertAll(main.ChapterButton, c => c.enabled));
        Tap(main, "WorldMap_ESC");
        Assert.True(main.fixedUIArrow[0].enabled && main.mainPanel.GetComponent<Collider2D>().enabled);

        Tap(main, "Main_StartButton");
        Tap(main, "Chapter2");
        // Chapter 2's third stage button shows the loading bar and loads Stage2_3 within 0.2 s.
        Tap(main.blink[2], "StageButton");
        Assert.True(GameObject.Find("LoadingScene/Loading/Bar") != null);
        Engine.Run(0.2f);
        Assert.Equal("Stage2_3", Application.loadedLevelName);

        // After the lobby is reopened, the endless button loads Stage1_Endless on the next step.
        Open();
        Tap(main, "Muhanmode");
        Engine.Step();
        Assert.Equal("Stage1_Endless", Application.loadedLevelName);
    }

    [Fact]
    public void J5_ChapterOneShowsSavedStages_EarlierChapterShowsAll()
    {
        // With chapter 2 saved, chapter 1 counts as finished and all nine of its stage buttons are
        // on. With chapter 1 stage 2 saved, only the first two are on.
        PlayerPrefs.SetInt("Chapter", 2);
        PlayerPrefs.SetInt("Stage", 2);
        Open();
        Tap(main, "Main_StartButton");
        Tap(main, "Chapter1");
        Assert.All(main.blink[..9], b => Assert.True(b.GetComponent<Collider2D>().enabled));
        Tap(main, "Chapter_ESC");
        PlayerPrefs.SetInt("Chapter", 1);
        Tap(main, "Chapter1");
        Assert.Equal(new[] { true, true, false }, Array.ConvertAll(main.blink[..3], b => b.GetComponent<Collider2D>().enabled));
    }
}
