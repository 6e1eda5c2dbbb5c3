/*
 * Runs the intro scene built by IntroScene.Build, first on a first launch and then on a later one.
 * It checks the sound defaults and squid currency set at start, and the Base64 storage of the
 * entered name. It also checks the route to Ui 1, or through Intro 1 once a name is saved, and the
 * tutorial and home-page buttons.
 */
using System;
using System.Text;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StartTests : Scene
{
    [Fact]
    public void J1_FirstLaunchSavesNameAndLoadsLobby_LaterLaunchSkipsToIntro1()
    {
        // BuildLevel lets Engine.Load create the intro objects for the named level.
        Engine.BuildLevel = IntroScene.Build;
        Engine.Load("Intro 0");
        Engine.Step();
        // A first launch must default BGM and SE to 1 and register currency_SQUID first in
        // StoreInfo.
        Assert.Equal(1, PlayerPrefs.GetInt("BGM"));
        Assert.Equal(1, PlayerPrefs.GetInt("SE"));
        Assert.Equal("currency_SQUID", StoreInfo.Currencies[0].ItemId);
        Assert.Equal("Intro 0", Application.loadedLevelName);

        GameObject.Find("Camera/Input").GetComponent<UILabel>().text = "홍길동";
        Engine.Send(GameObject.Find("Intro"), "Entering");
        // The name is stored as Base64 of its UTF-8 bytes, and SetName 1 marks that a name exists.
        Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes("홍길동")), PlayerPrefs.GetString("UserName"));
        Assert.Equal(1, PlayerPrefs.GetInt("SetName"));
        Assert.True(GameObject.Find("LoadingScene/Loading/Bar").activeInHierarchy);
        // After entering, the intro camera is gone and the loading bar shows, until Ui 1 loads 0.2
        // s later.
        Assert.False(GameObject.Find("Camera") != null);
        Engine.Run(0.2f);
        Assert.Equal("Ui 1", Application.loadedLevelName);
        Assert.Empty(Engine.Errors);

        // A later launch reads the saved file again, keeps sound effects off and goes straight to Intro 1.
        PlayerPrefs.SetInt("SE", 0);
        // Save before Clear means the values seen after the reload can only come from the saved
        // file.
        PlayerPrefs.Save();
        PlayerPrefs.Clear();
        Engine.Load("Intro 0");
        Engine.Step();
        Assert.Equal("Intro 1", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("SE"));
        Engine.Step();
        Engine.Send(GameObject.Find("Intro"), "Entering");
        Engine.Run(0.2f);
        Assert.Equal("Ui 1", Application.loadedLevelName);
        Assert.Equal("홍길동", Encoding.UTF8.GetString(Convert.FromBase64String(PlayerPrefs.GetString("UserName"))));
    }

    [Fact]
    public void J1_TutorialLoadsTutorialUi_HomePageOpensStudioPage()
    {
        Engine.BuildLevel = IntroScene.Build;
        Engine.Load("Intro 0");
        Engine.Step();
        GameObject intro = GameObject.Find("Intro");
        // HomePage must log an OpenURL call. Tutorial must load Tutorial_Ui after 0.2 s.
        Engine.Send(intro, "HomePage");
        Assert.Contains("OpenURL http://studio.example/", Engine.Log);
        Engine.Send(intro, "Tutorial");
        Engine.Run(0.2f);
        Assert.Equal("Tutorial_Ui", Application.loadedLevelName);
    }
}
