/*
 * Exercises the loading scene's progress display, which ends in the game scene, and the select
 * scene's grid, where each page is 450 units wide and arrows, an unlock slide or a mode click
 * drive it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void LoadingCountsProgressThenRunsTheGameInTheSavedMode()
    {
        Play.Boot(() => PlayerPrefs.SetInt("type", 2));
        Play.Do("scene loading");
        var shown = new List<string>();
        // The loop is capped at 20 frames; the label rises by 10 a frame and the slider holds the
        // same value divided by 100, until the scene switches to game.
        for (int i = 0; i < 20 && Engine.scene == "loading"; i++)
        {
            Play.Do("");
            // The loop stops before reading, because the loading label no longer exists once the
            // game scene has loaded.
            if (Engine.scene != "loading") break;
            shown.Add(Play.Text("textScript"));
            Assert.Equal(int.Parse(shown[^1]) / 100f, Play.Find("ScriptPercent").GetComponent<UISlider>().value, 3);
        }
        Assert.Equal(new[] { "0", "10", "20", "30", "40", "50", "60", "70", "80", "90" }, shown);
        Assert.Equal("game", Engine.scene);
        Assert.Equal(2, PlayerPrefs.GetInt("lastPlay"));
    }

    [Fact]
    public void GridPagesWithArrowsSlidesToUnlockedPageAndStartsMode()
    {
        Play.Boot(() => PlayerPrefs.SetInt("lastPlay", 2));
        Play.Do("scene select", "");
        var grid = Play.Find("grid").transform;
        // The grid opens at the last played page: page 2 times -450 gives -900.
        Assert.Equal(-900, grid.localPosition.x);
        Play.Do("click leftBtn", "click leftBtn");
        // The second click during the slide is ignored, but the first still plays the arrow's
        // sound.
        Assert.True(Play.Find("leftBtn").GetComponent<AudioSource>().isPlaying);
        Play.Do("wait 0.3");
        Assert.Equal(-450, grid.localPosition.x);
        Play.Do("click leftBtn", "wait 0.3");
        Assert.Equal(0, grid.localPosition.x);
        Assert.False(Play.Find("leftBtn").GetComponent<UIButton>().isEnabled);
        for (int i = 0; i < 7; i++) Play.Do("click rightBtn", "wait 0.3");
        // Seven right clicks from page 0 reach page 7 at -3150, and the right arrow is then
        // disabled.
        Assert.Equal(-3150, grid.localPosition.x);
        Assert.False(Play.Find("rightBtn").GetComponent<UIButton>().isEnabled);

        PlayerPrefs.SetInt("newOpen", 1);
        Play.Do("scene select", "", "wait 0.6");
        Assert.Equal(0, PlayerPrefs.GetInt("newOpen"));
        // With the new-open flag set, the grid slides to page 3 at -1350 and clears the flag.
        Assert.Equal(-1350, Play.Find("grid").transform.localPosition.x);
        Play.Do("click 03 mode");
        Assert.Equal(3, PlayerPrefs.GetInt("type"));
        Assert.Equal("game", Engine.scene);
    }
}
