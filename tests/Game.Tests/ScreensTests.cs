/*
 * Drives screen and effect components through the simulated engine of the Scene base and checks
 * what they leave behind. Each test builds objects with Make, runs one frame with Engine.Step or
 * simulated seconds with Engine.Run, and calls handlers by method name with Engine.Send. It then
 * reads labels, PlayerPrefs, Application.loadedLevelName, Engine.Log and Engine.Errors.
 * PlayerPrefs and the XML file on disk are shared state, so J22 deletes its file before and after
 * it runs. Tests that provoke a failure set errorsExpected before checking it.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class ScreensTests : Scene
{
    [Fact]
    public void J20_ResultKeepsBest_TitleFadesIn_ButtonsLoadTheirScenes()
    {
        // The stored score 12 is above the stored best 7, so the result screen must raise the
        // best. The labels show ten times the stored value: 12 becomes "Score : 120", while
        // BestScore is stored as 12.
        PlayerPrefs.SetInt("Score", 12);
        PlayerPrefs.SetInt("BestScore", 7);
        var result = Make("Result").AddComponent<UIResultEvent>();
        result.scoreText = Make("Score").AddComponent<UILabel>();
        result.bestScoreText = Make("Best").AddComponent<UILabel>();
        var button = Make("Button", null, typeof(UISprite));
        // The button starts fully transparent, so the fade can be measured from alpha 0.
        button.GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
        var title = Make("Title").AddComponent<UITitleEvent>();
        title.button = button;
        var tester = Make("Tester", null, typeof(Test2)).GetComponent<Test2>();
        tester.Data = Make("Tile");
        // This single frame runs Start on every component made above. The result screen fills its
        // labels, and the title hides its button.
        Engine.Step();
        Assert.Equal("Score : 120", result.scoreText.text);
        Assert.Equal("BestScore : 120", result.bestScoreText.text);
        Assert.Equal(12, PlayerPrefs.GetInt("BestScore"));
        Assert.False(button.activeSelf);

        Engine.Send(title.gameObject, "ShowButton");
        Engine.Run(0.5f);
        // The fade is about half done at 0.5 s. The 0.4–0.6 range allows for frame granularity,
        // and by 1.1 s the colour must be fully opaque white.
        Assert.InRange(button.GetComponent<UISprite>().alpha, 0.4f, 0.6f);
        Engine.Run(0.6f);
        Assert.Equal(Color.white, button.GetComponent<UISprite>().color);

        // A touch at (3, 4) is held for 0.04 s of frames and then lifted. Test2 should leave
        // exactly two Tile clones, the first at the touch point with z 0.
        Engine.Touches.Add(new Touch { position = new Vector2(3, 4) });
        Engine.Run(0.04f);
        Engine.Touches.Clear();
        Engine.Step();
        // Matching on the "(Clone)" name leaves out the Tile template itself.
        var tiles = Engine.Objects.Where(o => o.name == "Tile(Clone)").ToArray();
        Assert.Equal(2, tiles.Length);
        Assert.Equal(new Vector3(3, 4, 0), tiles[0].transform.position);

        // Each row gives an object, the message to send to it and the level that message must
        // load.
        foreach (var (go, method, level) in new[] {
            (result.gameObject, "OnTitle", "Title"), (result.gameObject, "OnRetry", "Game_proto"),
            (title.gameObject, "GameStart", "Game"), (Make("Start", null, typeof(StartButton)), "Entering", "Ui 1"),
            (Make("Test", null, typeof(Test)), "Aaaaa", "Title") })
        {
            Engine.Send(go, method);
            // One frame between the message and the check lets the requested load finish before
            // loadedLevelName is read.
            Engine.Step();
            Assert.Equal(level, Application.loadedLevelName);
        }
    }

    [Fact]
    public void J21_LoadButtonReadsCards_AppendsOnSecondPress_RejectsNonNumbers()
    {
        var data = Make("Data").AddComponent<DataManager>();
        // The JSON comes from Resources/cards.json, copied beside the test assembly.
        data.jsonData = new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "cards.json")) };
        Engine.Step();
        // The first Load press parses two cards. Index 1 must carry name Card_001, shot 2 and id
        // 1.
        Engine.ClickGUI("Load");
        Engine.Step();
        Assert.Equal(2, data.Card.Count);
        Assert.Equal("Card_001", data.Card[1].name);
        Assert.Equal(2, data.Card[1].shot);
        Assert.Equal(1, data.Card[1].id);
        // A second press appends rather than replaces, so the count goes from 2 to 4.
        Engine.ClickGUI("Load");
        Engine.Step();
        Assert.Equal(4, data.Card.Count);

        errorsExpected = true;
        // Only entries with "Shot": 1 get a string value. Parsing must then fail with exactly one
        // FormatException.
        data.jsonData.text = data.jsonData.text.Replace("\"Shot\": 1", "\"Shot\": \"one\"");
        Engine.ClickGUI("Load");
        Engine.Step();
        Assert.IsType<FormatException>(Engine.Errors.Single());
    }

    [Fact]
    public void J22_RankRecordAppendsEntries_ReadsSuppoterSets_LeavesBadFileAlone()
    {
        // The path is relative and uses backslashes. Deleting the file first makes the first
        // rankXml create it.
        string file = "Assets\\Resources\\datas\\test.xml";
        File.Delete(file);
        // Each rankXml appends one suppoter entry on its first frame. After two, there are two
        // entries, and the first has score 888.
        Make("Rank", null, typeof(rankXml));
        Engine.Step();
        Make("Rank2", null, typeof(rankXml));
        Engine.Step();
        var doc = new XmlDocument();
        doc.Load(file);
        Assert.Equal(2, doc.SelectNodes("/rank/suppoter").Count);
        Assert.Equal("888", doc.SelectSingleNode("/rank/suppoter/score").InnerText);

        // This file has a datas root holding one SuppoterSet. The reader must log its Name and
        // still add a suppoter entry with score 888 under that root.
        File.WriteAllText(file, "<datas><test><SuppoterSet><Name>Archer</Name><Shot>2</Shot><Tic>1</Tic><Force>f</Force>"
            + "<Property>p</Property><HP>3</HP><Function>x</Function><id>7</id></SuppoterSet></test></datas>");
        Make("Reader", null, typeof(rankXml));
        Engine.Step();
        Assert.Contains("Archer", Engine.Log);
        doc.Load(file);
        Assert.Equal("888", doc.SelectSingleNode("/datas/suppoter/score").InnerText);

        // With text that is not XML, the file must stay untouched, and the XmlDocument parse error
        // must appear in the log.
        File.WriteAllText(file, "not xml");
        Make("Rank3", null, typeof(rankXml));
        Engine.Step();
        errorsExpected = true; // xmlLoad, after rankAdd has logged, meets the same bad file
        Assert.Equal("not xml", File.ReadAllText(file));
        Assert.Contains("Data at the root level is invalid. Line 1, position 1.", Engine.Log);
        // The file is removed again so other runs start without it.
        File.Delete(file);
    }

    [Fact]
    public void J23_InterstitialLoadsInAwakeAndShows()
    {
        // The interstitial is requested in Awake. After one frame, ADShow must log it as shown
        // with its unit id.
        var ad = Make("Ad", null, typeof(ADmob));
        Engine.Step();
        Engine.Send(ad, "ADShow");
        Assert.Contains("Interstitial shown: YOUR_ADMOB_INTERSTITIAL_UNIT_ID", Engine.Log);
    }

    [Fact]
    public void J24_LoadingBarLoadsNextLevel_ViewportFitsCorners()
    {
        var bar = Make("Bar").AddComponent<LoadingBar>();
        bar._NextLoadLevel = "Title";
        var main = Make("Main", null, typeof(Camera));
        // The tag lets Camera.main resolve to this camera.
        main.tag = "MainCamera";
        var viewport = Make("View", null, typeof(Camera), typeof(UIViewport)).GetComponent<UIViewport>();
        viewport.topLeft = Make("TL").transform;
        // The corners span world (−2.8125, 5) to the origin. The expected viewport rect (0, 0.5,
        // 0.5, 0.5) is the upper-left quarter of the screen, with orthographic size 0.5.
        viewport.topLeft.position = new Vector3(-2.8125f, 5, 0);
        viewport.bottomRight = Make("BR").transform;
        viewport.bottomRight.position = new Vector3(0, 0, 0);
        Engine.Step();
        Assert.Equal(new Rect(0, 0.5f, 0.5f, 0.5f), viewport.GetComponent<Camera>().rect);
        Assert.Equal(0.5f, viewport.GetComponent<Camera>().orthographicSize);

        // After 0.2 s the bar must have loaded the level named in _NextLoadLevel.
        bar.NextLoadLevel();
        Engine.Run(0.2f);
        Assert.Equal("Title", Application.loadedLevelName);
    }

    [Fact]
    public void J25_EffectsEndThemselves()
    {
        var slime = Make("Slime");
        // Slime starts inactive, so LoseEffat activating it on Lose is visible.
        slime.SetActive(false);
        var mover = Make("Mover").AddComponent<SlimeMove>();
        mover.slime = Make("Foot");
        mover.transform.position = new Vector3(1, 2, 0);
        var lose = Make("Lose").AddComponent<LoseEffat>();
        lose.loseEffat = slime;
        // With SE set to 1, one of the effects must play a clip, seen as a log line starting with
        // PlayClipAtPoint.
        PlayerPrefs.SetInt("SE", 1);
        var hide = Make("Hide", null, typeof(DestoryGameobject));
        var gone = new[] { Make("A", null, typeof(AnimationKill)), Make("B", null, typeof(DestoryGameobject)),
            Make("C", null, typeof(Explosion)), Make("D", null, typeof(Player_BS_SA2)) };
        Engine.Step();
        // Zip pairs each object with the ending message its component answers to. The names are
        // used exactly as those components define them.
        foreach (var (go, method) in gone.Zip(new[] { "Stop", "Destory", "Destroy", "Stop" })) Engine.Send(go, method);
        Engine.Send(hide, "DontPlay");
        Engine.Send(lose.gameObject, "Lose");
        Engine.Send(mover.gameObject, "SlimeFoot");
        // One frame lets the queued destroys take effect. Unity's overloaded == then reports each
        // destroyed object as null.
        Engine.Step();
        Assert.All(gone, go => Assert.True(go == null));
        Assert.False(hide.activeSelf);
        Assert.True(slime.activeSelf);
        Assert.Contains(Engine.Log, l => l.StartsWith("PlayClipAtPoint"));
        // SlimeFoot must spawn a Foot clone at the mover's position (1, 2, 0).
        Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("Foot(Clone)").transform.position);
    }
}
