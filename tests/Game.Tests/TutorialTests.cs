/*
 * Checks the scripted tutorials. LobbyTutorialTests builds Tutorial_Ui with six buttons, a talking
 * head and Tutorial_DiteSay, then follows its spoken lines while running time and tapping arrows.
 * StageTutorialTests builds Tutor1_1 with Tutorial_Stage wired to the zone's win and lose panels.
 * The waits in both sit just past each scripted pause, so changing the script's timings means
 * changing these numbers.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTutorialTests : Lobby
{
    Tutorial_DiteSay dite;

    protected override void Build(string level)
    {
        base.Build(level);
        // Other levels keep the plain lobby.
        if (level != "Tutorial_Ui") return;
        var buttons = Make("UIButton");
        for (int i = 0; i < 6; i++) Make("Button" + i, buttons, typeof(BoxCollider2D));
        var say = Make("TutorialSay", Make("TutorialHead", null, typeof(TweenRotation)), typeof(UILabel));
        dite = say.AddComponent<Tutorial_DiteSay>();
        dite.UIButton = buttons;
        dite.arrow = new[] { main.mainArrow_R, main.mainArrow_L };
        dite.main = main.springPanel.gameObject;
        Wire(dite, 3);
        // The OK button starts hidden, so its appearance marks the end of a pause.
        dite.okButton.SetActive(false);
    }

    /// <summary>
    /// Reads the line currently spoken by the tutorial guide.
    /// </summary>
    string Line { get { return dite.GetComponent<UILabel>().text; } }

    void Arrow(GameObject arrow, string method)
    {
        Tap(arrow, method);
        // Half a second lets the room slide finish before the line is read.
        Engine.Run(0.5f);
    }

    [Fact]
    public void J13_TutorialWaitsForTheRoomsThenShowsStart()
    {
        Open("Tutorial_Ui");
        Assert.Equal("이곳은 튜토리얼의 방입니다.", Line);
        Assert.All(dite.allButton, c => Assert.False(c.enabled));
        // After 17 s the guide asks for the arrow, and 3 s more leave the line unchanged. The
        // tutorial waits for the tap rather than a timer.
        Engine.Run(17f);
        Assert.Equal("자!! 그럼 이제 아래의 빨간 화살표를 눌러 방을 이동 하세요!!", Line);
        Engine.Run(3f);
        Assert.Equal("자!! 그럼 이제 아래의 빨간 화살표를 눌러 방을 이동 하세요!!", Line);
        // The first right-arrow tap gets a different reply. Only a second tap 8 s later reaches
        // the collection room.
        Arrow(main.mainArrow_R, "Arrow_r");
        Assert.Equal("어머! 어딜 쳐다보는 거에요?!", Line);
        Engine.Run(8f);
        Arrow(main.mainArrow_R, "Arrow_r");
        Assert.Equal("이 방은 그동안 수집한 용병을 볼수 있는 곳이랍니다.", Line);
        Engine.Run(6f);
        Assert.True(dite.okButton.activeSelf);
        Tap(dite, "OKButton");
        // The OK tap snaps the spring panel back to x 0.
        Assert.Equal(0f, main.springPanel.transform.localPosition.x);
        Engine.Run(2.5f);
        Arrow(main.mainArrow_L, "Arrow_l");
        Assert.Equal("이번 방은 캐릭터의 상태를 알수 있는 방이에요.", Line);
        Engine.Run(6f);
        Arrow(main.mainArrow_L, "Arrow_l");
        Assert.Equal("여기가 이 게임의 핵심인 용병을 얻을수 있는 곳이랍니다.", Line);
        Engine.Run(6f);
        Tap(dite, "OKButton");
        Engine.Step();
        Assert.Equal("전부 둘러 보셨으면 스타트 버튼을 누르고 게임을 시작해보세요!!", Line);
        // At the end, only buttons 3 and 4 are enabled.
        Assert.Equal(new[] { false, false, false, true, true, false }, dite.allButton.Select(c => c.enabled));
    }

    [Fact]
    public void J13_TutorialMapOpensOnlyFirstChapterAndStage()
    {
        // A saved chapter 3, stage 5 is ignored: only chapter 1 and its first stage open, and the
        // stage button loads Tutor1_1 after 0.2 s.
        PlayerPrefs.SetInt("Chapter", 3);
        PlayerPrefs.SetInt("Stage", 5);
        Open("Tutorial_Ui");
        Tap(main, "Main_StartButton");
        Assert.Equal(new[] { true, false, false, false }, main.ChapterButton.Select(c => c.enabled));
        Tap(main, "Chapter1");
        Assert.Equal(new[] { true, false }, main.blink.Take(2).Select(b => b.GetComponent<Collider2D>().enabled));
        Tap(main.blink[0], "Tutorial_StageButton");
        Engine.Run(0.2f);
        Assert.Equal("Tutor1_1", Application.loadedLevelName);
    }
}

public class StageTutorialTests : Battle
{
    Tutorial_Stage tutorial;

    protected override void Build(string level)
    {
        // checkEnd is cleared before base.Build, so the stage is built with end checks off.
        checkEnd = false;
        base.Build(level);
        if (level != "Tutor1_1") return;
        player.transform.position = new Vector3(20, -3, 0);
        Supporters();
        tutorial = Make("Tutorial").AddComponent<Tutorial_Stage>();
        tutorial.win = zone.win;
        tutorial.lose = zone.lose;
        tutorial.pause = Make("Pause", null, typeof(BoxCollider)).GetComponent<Collider>();
        Make("WinOK", zone.win, typeof(BoxCollider));
        Wire(tutorial, 5);
        // The OK button starts hidden, and its appearance is checked after the win.
        tutorial.okButton.SetActive(false);
    }

    [Fact]
    public void J18_LessonsSlowTime_LendCard017_WinKeepsStage_OKBackToLobby()
    {
        PlayerPrefs.SetInt("Stage", 1);
        maxCount = 0;
        Open("Tutor1_1");
        // The stage label reads "0-0", and pause is disabled during the tutorial.
        Assert.Equal("0-0", tutorial.StageLabel.text);
        Assert.False(tutorial.pause.enabled);
        Engine.Run(2.1f);
        // At 2.1 s the lesson slows time to 0.1.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal("잠깐!!!!! 제가 잠시 시간을 느리게 했어요!", tutorial.diteSay.text);
        // Steps until time is back to 1. The 2000-step cap makes a stuck time scale fail instead
        // of hang.
        for (int i = 0; i < 2000 && Time.timeScale < 1; i++) Engine.Step();
        Assert.Equal("캐릭터를 좌우로 움직여 적의 공격을 막아내세요!!", tutorial.diteSay.text);
        Assert.False(tutorial.dite.activeSelf);
        Engine.Run(30f);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal("드디어 두번째 웨이브가 시작 되었네요!!", tutorial.diteSay.text);
        for (int i = 0; i < 2000 && Time.timeScale < 1; i++) Engine.Step();
        // After the second-wave lesson, Card_017 is lent into slot 0 as Suppoter[17].
        Assert.Equal("Card_017", SuppoterManager.instance.SuppoterCards[0].GetComponent<UISprite>().spriteName);
        Assert.Same(SuppoterManager.instance.Suppoter[17], SuppoterManager.instance.cur_Suppoter[0]);

        // An enemyEnd below the wall wins the stage. The win panel's OK is disabled, Stage stays
        // 1, and OK after 2.5 s returns to Ui 1.
        UnityEngine.Object.Instantiate(enemyEnd, new Vector3(0, -4, 0), Quaternion.identity);
        Engine.Run(1.5f);
        Assert.True(zone.win.activeSelf);
        Assert.False(GameObject.Find("WinOK").GetComponent<Collider>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Stage"));
        Assert.Equal("축하드려요!! 적을 모두 막아내셨군요!!", tutorial.diteSay.text);
        Engine.Run(2.5f);
        Assert.True(tutorial.okButton.activeSelf);
        Engine.Send(tutorial.gameObject, "OKButton");
        Engine.Step();
        Assert.Equal("Ui 1", Application.loadedLevelName);
    }

    [Fact]
    public void J18_LoseShowsItsLines()
    {
        maxCount = 0;
        Open("Tutor1_1");
        Engine.Run(2.1f);
        for (int i = 0; i < 2000 && Time.timeScale < 1; i++) Engine.Step();
        // Defence 0 opens the continue prompt. N_button declines it, and the lose lines follow,
        // ending with the OK button.
        zone.cur_defencePoint = 0;
        Engine.Run(0.04f);
        Engine.Send(GameObject.Find("Continue"), "N_button");
        Engine.Run(1.2f);
        Assert.Equal("이게 뭐에요!", tutorial.diteSay.text);
        Engine.Run(4.5f);
        Assert.Equal("튜토리얼은 끝났어요. 이제는 당신의 힘으로 살아가야해요!", tutorial.diteSay.text);
        Assert.True(tutorial.okButton.activeSelf);
    }
}
