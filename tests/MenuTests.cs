/*
 * Exercises the menu through Menu.Build and Menu.Act, checking the PlayerPrefs it writes, the
 * console lines it prints and the objects left in the scene. xUnit makes a new instance for each
 * test, so the constructor resets state first: it captures the console, clears PlayerPrefs so each
 * test begins as a first run, marks the application as playing and builds the menu. Several tests
 * call Menu.Build again to check what Start restores from PlayerPrefs.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so the tests run one after another over the stand-in's one scene and PlayerPrefs.
public class MenuTests
{
    /// <summary>
    /// Holds all console output since the constructor, including the first Build's messages, so
    /// tests clear it when only later output counts.
    /// </summary>
    StringWriter output = new StringWriter();
    playScript menu;

    public MenuTests()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        // Reset because the quit test leaves it false.
        Application.isPlaying = true;
        menu = Menu.Build();
    }

    /// <summary>
    /// Order is width, height, keys, matching the expected arrays below.
    /// </summary>
    int[] Sizes()
    {
        return new[] { PlayerPrefs.GetInt("width_FIX"), PlayerPrefs.GetInt("height_FIX"), PlayerPrefs.GetInt("keys_FIX") };
    }

    bool MusicPlaying()
    {
        return GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>().isPlaying;
    }

    [Fact]
    public void StartOnFirstRunSetsCounterAndReadsFirstLevel()
    {
        Assert.Contains("First Timer", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("lvl"));
        Assert.Equal(1, PlayerPrefs.GetInt("firstTime"));
        // The label shows the stored level plus one: lvl 0 reads as 1 here, and lvl 2 as 3 in the
        // next test.
        Assert.Equal("P lay - L v l: 1", Menu.playText.text);
        Assert.Equal("forest", PlayerPrefs.GetString("seed_FIX"));
        Assert.Equal(new[] { 20, 20, 1 }, Sizes());
    }

    [Fact]
    public void LaterStartKeepsLevelReadsItsRowShowsFinishOnceAndClearsCustom()
    {
        PlayerPrefs.SetInt("lvl", 2);
        PlayerPrefs.SetInt("lvlFinish", 1);
        PlayerPrefs.SetInt("customSeed", 1);
        // Cleared so the constructor's first-run message cannot satisfy the checks after this
        // second Build.
        output.GetStringBuilder().Clear();
        Menu.Build();
        Assert.DoesNotContain("First Timer", output.ToString());
        Assert.Contains("Toast: Level Finished!", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("lvlFinish"));
        Assert.Equal(0, PlayerPrefs.GetInt("customSeed"));
        Assert.Equal("P lay - L v l: 3", Menu.playText.text);
        Assert.Equal("canyon", PlayerPrefs.GetString("seed_FIX"));
        Assert.Equal(new[] { 40, 35, 3 }, Sizes());
        // A third Build must not repeat the toast, since the previous start reset lvlFinish to 0.
        output.GetStringBuilder().Clear();
        Menu.Build();
        Assert.DoesNotContain("Level Finished!", output.ToString());
    }

    [Fact]
    public void PlayLoadsTestScene()
    {
        Menu.Act(menu, "play");
        Assert.Contains("Scene loaded: testScene", output.ToString());
        Assert.Null(GameObject.Find("btnPlay"));
    }

    [Fact]
    public void CustomScreenShowsAndHides()
    {
        Menu.Act(menu, "custom");
        Assert.True(menu.Panel2.activeSelf && !menu.Panel1.activeSelf);
        Menu.Act(menu, "back");
        Assert.True(menu.Panel1.activeSelf && !menu.Panel2.activeSelf);
    }

    [Fact]
    public void GoCustomStoresValuesAndLoadsScene()
    {
        // Fields go seed, width, height, keys; a valid set loads scene 1.
        Menu.Act(menu, "go tree,30,25,4");
        Assert.Equal(1, PlayerPrefs.GetInt("customSeed"));
        Assert.Equal("tree", PlayerPrefs.GetString("seed_FIX"));
        Assert.Equal(new[] { 30, 25, 4 }, Sizes());
        Assert.Contains("Scene loaded: 1", output.ToString());
    }

    /// <summary>
    /// Each row breaks one field, such as height 14 below 15, width 201 above 200 or keys 16 above
    /// 15; the first-run values must survive and scene 1 must not load.
    /// </summary>
    [Theory]
    [InlineData("go ,20,20,3", "Seed cannot be null!")]
    [InlineData("go s,20,,3", "Height must be set!")]
    [InlineData("go s,20,14,3", "Height must bet between 15 and 200!")]
    [InlineData("go s,201,20,3", "Width must bet between 15 and 200!")]
    [InlineData("go s,20,20,16", "# keys must be between 1 and 15!")]
    public void GoCustomRefusesEachBadField(string action, string toast)
    {
        Menu.Act(menu, action);
        Assert.Contains("Toast: " + toast, output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("customSeed"));
        Assert.Equal("forest", PlayerPrefs.GetString("seed_FIX"));
        Assert.DoesNotContain("Scene loaded: 1", output.ToString());
    }

    [Fact]
    public void MuteFlipsFlagSpriteAndMusicAndIsRestoredAtStart()
    {
        Menu.Act(menu, "mute");
        Assert.Equal(1, PlayerPrefs.GetInt("mute"));
        Assert.Same(menu.imgMute, menu.btnMute.GetComponent<Image>().sprite);
        Assert.False(MusicPlaying());
        // Rebuilding checks that Start restores the muted sprite and silence from the stored flag.
        menu = Menu.Build();
        Assert.Same(menu.imgMute, menu.btnMute.GetComponent<Image>().sprite);
        Assert.False(MusicPlaying());
        Menu.Act(menu, "mute");
        Assert.Equal(0, PlayerPrefs.GetInt("mute"));
        Assert.Same(menu.imgUnMute, menu.btnMute.GetComponent<Image>().sprite);
        Assert.True(MusicPlaying());
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Menu.Act(menu, "quit");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void BackToMenuLeavesOneMusicPlayerStillPlaying()
    {
        Menu.Act(menu, "play");
        // Returning to the menu after play must leave exactly one music object, still playing.
        Menu.Build();
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(MusicClass)));
        Assert.True(MusicPlaying());
    }

    [Fact]
    public void ToastReachesTheBridge()
    {
        menu.MyShowToastMethod("hello");
        Assert.Contains("Running on UI thread\nToast: hello", output.ToString());
    }
}
