/*
 * Exercises the menu scene: arrow sliding between pages, the shake and hint on a locked page,
 * starting a mode, settings saved across a reload, the slide to a newly opened page, the Play
 * Games buttons and the back key. Each test boots with preset saved values and reads pages by
 * their order under the UI root, and buttons by their enabled state.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>Menu page i (0 description, 1 to 6 modes, 7 ending) under the UI root.</summary>
    static Transform Page(int i) => Play.Find("root").transform.GetChild(6 + i);
    /// <summary>
    /// Reads the enabled state that the menu sets on a button.
    /// </summary>
    static bool Enabled(string button) => Play.Find(button).GetComponent<UIButton>().isEnabled;

    [Fact]
    public void ArrowsSlidePagesLockedPageShakesAndStartButtonStartsMode()
    {
        // With modes open to 3 and mode 2 played last, the menu opens on page 2.
        Play.Boot(() => { PlayerPrefs.SetInt("open", 3); PlayerPrefs.SetInt("lastPlay", 2); });
        Assert.Equal("VERTICAL MODE", Play.Text("24 ModeName"));
        Play.Do("click rightBtn");
        // Partway through the slide the next page sits between its start offset and 0; it settles
        // at 0 within 0.3 s, and the page it left is deactivated.
        Assert.InRange(Page(3).localPosition.x, 1, 449);
        Play.Do("wait 0.3");
        Assert.Equal(0, Page(3).localPosition.x);
        Assert.False(Page(2).gameObject.activeSelf);
        Assert.Equal("FREE MODE", Play.Text("24 ModeName"));

        Play.Do("click rightBtn", "wait 0.3", "click 30 LockBtn");
        // Page 4 is beyond the opened modes, so its lock button shows the score needed in the
        // previous mode, plays the first sound and sets the shake flag, which clears within 0.3 s.
        Assert.Equal("SCORE 11 IN PREVIOUS MODE TO UNLOCK", Play.Text("25 label"));
        Assert.True(Play.Find("MenuManager").GetComponents<AudioSource>()[0].isPlaying);
        var shake = Play.Find("10 Lock").GetComponent<Animator>();
        Assert.True(shake.GetBool("action"));
        Play.Do("wait 0.3");
        Assert.False(shake.GetBool("action"));

        for (int i = 0; i < 3; i++) Play.Do("click rightBtn", "wait 0.3");
        Assert.True(Page(7).gameObject.activeSelf);
        // At the ending page the right arrow is disabled, and at the description page the left
        // arrow is.
        Assert.False(Enabled("rightBtn"));
        for (int i = 0; i < 7; i++) Play.Do("click leftBtn", "wait 0.3");
        Assert.True(Page(0).gameObject.activeSelf);
        Assert.False(Enabled("leftBtn"));

        Play.Do("click rightBtn", "wait 0.3", "click rightBtn", "wait 0.3", "click rightBtn", "wait 0.3", "click 30 StartBtn");
        // Three right clicks from page 0 reach page 3, so starting there saves type 3 and loads
        // the game scene.
        Assert.Equal(3, PlayerPrefs.GetInt("type"));
        Assert.Equal("game", Engine.scene);
    }

    [Fact]
    public void SettingsSaveTouchAndSwitchSounds()
    {
        Play.Boot();
        var effects = Play.Find("MenuManager").GetComponents<AudioSource>();
        Play.Do("click settingBtn", "set settingSlider 0.8", "click effectToggle", "click bgToggle");
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("touch"));
        Assert.Equal(0.8f, MenuManager.touch);
        Assert.Equal(0, PlayerPrefs.GetInt("effect", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("bg", 1));
        // Turning effects off disables every sound source on MenuManager, and turning background
        // music off disables the camera's source.
        Assert.All(effects, a => Assert.False(a.enabled));
        Assert.False(Camera.main.GetComponent<AudioSource>().enabled);

        Play.Do("click closeBtn", "scene menu", "wait 0.1");
        Assert.Null(Play.Find("settingContainer"));
        // After the menu scene reloads, the saved switches are applied again, and the settings
        // panel is not open.
        Assert.False(Camera.main.GetComponent<AudioSource>().enabled);
        Assert.False(Play.Find("MenuManager").GetComponents<AudioSource>()[2].enabled);
        Play.Do("click settingBtn", "click effectToggle", "click bgToggle");
        // Toggling both switches again writes 1 back and re-enables the sources.
        Assert.Equal(1, PlayerPrefs.GetInt("effect"));
        Assert.True(Camera.main.GetComponent<AudioSource>().enabled);
        Assert.True(Play.Find("MenuManager").GetComponents<AudioSource>()[2].enabled);
    }

    [Fact]
    public void UnlockSlidesFromLastPlayedPageToTheNewOneOnce()
    {
        Play.Boot(() => { PlayerPrefs.SetInt("open", 2); PlayerPrefs.SetInt("lastPlay", 1); PlayerPrefs.SetInt("newOpen", 1); });
        Assert.Equal("HORIZON MODE", Play.Text("24 ModeName"));
        // The new-open flag is cleared at once, so the slide runs only once; the menu first shows
        // the last played page.
        Assert.Equal(0, PlayerPrefs.GetInt("newOpen"));
        Play.Do("wait 0.4");
        // At 0.4 s the slide has not yet hidden page 2's neighbour, and by 0.8 s it has reached
        // page 2 and hidden page 1.
        Assert.False(Page(2).gameObject.activeSelf);
        Play.Do("wait 0.4");
        Assert.Equal("VERTICAL MODE", Play.Text("24 ModeName"));
        Assert.False(Page(1).gameObject.activeSelf);
    }

    [Fact]
    public void MissionAndRankShowPlayGamesAndBackKeyCallsActivity()
    {
        Play.Boot();
        var printed = Play.Do("click mission", "click rank", "key escape");
        Assert.Contains("achievements: 0", printed);
        Assert.Contains("leaderboards: no score", printed);
        Assert.Contains("activity: NativeBack", printed);
    }

    [Fact]
    public void SecondArrowClickDuringSlideIsIgnored()
    {
        Play.Boot();
        Play.Do("click rightBtn", "click leftBtn", "wait 0.5");
        // The left click made during the slide does nothing, so the menu ends on page 2, whose
        // lock hint asks for 8 points.
        Assert.True(Page(2).gameObject.activeSelf);
        Assert.Equal("SCORE 8 IN PREVIOUS MODE TO UNLOCK", Play.Text("25 label"));
    }

    [Fact]
    public void UnlockSlideToLastPageDisablesRightArrow()
    {
        // The unlock slide onto the last page disables the right arrow, just as a click does.
        Play.Boot(() => { PlayerPrefs.SetInt("open", 7); PlayerPrefs.SetInt("lastPlay", 6); PlayerPrefs.SetInt("newOpen", 1); });
        Play.Do("wait 1");
        Assert.True(Page(7).gameObject.activeSelf);
        Assert.False(Enabled("rightBtn"));
    }
}
