/*
 * xUnit checks of the loading and try-again screens, driven through the stub player loop. Each
 * test builds a scene with Scenes, runs frames or clicks, and then reads texts, saved prefs, the
 * level asked for and the ad service's log. The constructor runs before every test, since xUnit
 * makes a new instance per test.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
    public ScreenTests()
    {
        // These statics outlive a test, so prefs, the coin total, the requested level and the ad
        // log would otherwise leak from one test into the next.
        PlayerPrefs.DeleteAll();
        MenuPage.TotalCoins = 0;
        Application.loadedLevelName = null;
        IntegerAdsManager.Instance.asked.Clear();
    }

    [Fact]
    public void LoadingScreenAddsADotEachHalfSecondAndStartsOverPastTenCharacters()
    {
        BribeviaLoading screen = Scenes.OpenLoadingScreen();
        string[] texts = new string[6];
        for (int i = 0; i < texts.Length; i++)
        {
            // No first Frame ran after Clear, so six runs of 0.5 s take twelve frames of 0.25 s
            // each and end at 3 s.
            UnityLoop.Run(0.5f);
            texts[i] = screen.loadingTxt.text;
        }

        // A fourth dot would make the text longer than ten characters, so the fourth step goes
        // back to one dot.
        Assert.Equal(new[] { "Loading.", "Loading..", "Loading...", "Loading.", "Loading..", "Loading..." }, texts);
        Assert.Equal(-36f, screen.transform.eulerAngles.z);
    }

    [Fact]
    public void ContinueReachesTheRaceThroughTheLoadingScene()
    {
        Scenes.OpenTryagain(0, 0, 0, 0, 0);
        // This frame runs the page's Awake and Start before any click.
        UnityLoop.Frame();

        Scenes.Click("ContinueGui");
        Assert.Equal("loading", Application.loadedLevelName);
        Assert.Equal("MainGame", Loading.levelName);

        Scenes.OpenLoading();
        UnityLoop.Frame();
        Assert.Equal("MainGame", Application.loadedLevelName);
        Assert.True(Loading.loadNow);
    }

    [Fact]
    public void ResultsAreAddedToTheCoinTotalOnceTheRaceIsOver()
    {
        // The total is set in memory only, and the page is expected to add the results to this
        // value.
        MenuPage.TotalCoins = 1000;
        TryagainGui_page page = Scenes.OpenTryagain(250, 12, 3, 1, 30);
        // Six frames while the race is still running: nothing is added yet, the play controls stay
        // shown, the distance sound plays and two ads are asked for.
        UnityLoop.Run(1.5f);
        Assert.Equal(1000, MenuPage.TotalCoins);
        Assert.True(GameObject.Find("NewPlayareabtns").activeSelf);
        Assert.True(GameObject.Find("DistanceText").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new[] { "ShowPopupAd LEVEL_FAIL", "ShowAd LEVEL_FAIL" }, IntegerAdsManager.Instance.asked);

        // camfollow.mee was set by Start in the first of those frames.
        camfollow.mee.stopthiscamera = true;
        // Two frames after the stop are enough for all results to appear.
        UnityLoop.Frame();
        UnityLoop.Frame();

        Assert.False(GameObject.Find("NewPlayareabtns").activeSelf);
        Assert.Equal("Coins Earned       : 250 $  ", page.ScoreeText.text);
        Assert.Equal("Total Distance   : 12 km  ", page.TotalDistanceText.text);
        Assert.Equal("Close OverTakes      : 3", page.OvertakesText.text);
        Assert.Equal("Time Bonus               : 900 $", page.TimeBonusText.text);
        // 1000 + 12 x 10 + 3 x 50 + 900 + 250
        Assert.Equal("2420", page.LevelScore.text);
        Assert.Equal(2420, PlayerPrefs.GetInt(gameEnum.TotalCoins));
    }

    [Fact]
    public void ButtonsLeadToTheirScreensAndServices()
    {
        Scenes.OpenTryagain(0, 0, 0, 0, 0);
        UnityLoop.Frame();

        // A click at the screen centre hits no button, so no level is asked for and the more-games
        // prefs stay empty.
        UnityLoop.Click(new Vector2(Screen.width / 2, Screen.height / 2));
        Assert.Null(Application.loadedLevelName);
        Assert.Equal("", PlayerPrefs.GetString("oldgames"));

        Scenes.Click("BackGui");
        Assert.Equal("loading", Application.loadedLevelName);
        Assert.Equal("NewMenu", Loading.levelName);
        Assert.False(TryagainGui_page.showupgradefromtry);

        // Cleared so the next assert shows that upragdebtn itself writes NewMenu.
        Loading.levelName = null;
        Scenes.Click("upragdebtn");
        Assert.Equal("NewMenu", Loading.levelName);
        Assert.True(TryagainGui_page.showupgradefromtry);

        PlayerPrefs.SetString("oldgames", "a");
        PlayerPrefs.SetString("newgamename", "b");
        Scenes.Click("moregamesGui");
        Assert.Equal("a_b", PlayerPrefs.GetString("oldgames"));
        Assert.Equal("newgms", PlayerPrefs.GetString("newgamename"));

        Scenes.Click("facebooks");
        Assert.Contains("Share", IntegerAdsManager.Instance.asked);
    }
}
