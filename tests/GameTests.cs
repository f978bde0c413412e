/*
 * Exercises the game scene end to end through Play: each test boots with a clean set of saved
 * values, optionally preset, then feeds host commands and checks walls, dragging, scoring, death
 * panels, unlocks, in-round messages and Play Games reports. The helpers look objects up by name
 * on every call, so they see whatever the current scene holds. PlayerPrefs and the Play Games
 * instance are static and shared between tests, so tests run one at a time, and the last test
 * clears the recorded achievements itself before checking that nothing fires again.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Walls are read by child order under mapRoot, so index 0 is the first wall spawned in the
    /// current round.
    /// </summary>
    static Transform Wall(int i) => Play.Find("mapRoot").transform.GetChild(i);
    static Transform Player => Play.Find("player").transform;
    /// <summary>
    /// Counts an id as achieved once any progress report for it has reached the platform, whatever
    /// its value.
    /// </summary>
    static bool Achieved(string id) => PlayGamesPlatform.Instance.achievements.ContainsKey(id);

    [Fact]
    public void WallsCloseAndEachSurvivedWallScores()
    {
        Play.Boot();
        Play.Do("click 30 StartBtn", "wait 0.5");
        Assert.Equal(1, Play.Find("mapRoot").transform.childCount);
        // Abs accepts either sign of the 90 degree turn; the first wall of a round tweens for 1.6
        // s.
        Assert.Equal(90, System.Math.Abs(Wall(0).localRotation.eulerAngles.z));
        Assert.Equal(1.6f, Wall(0).GetComponent<TweenPosition>().duration);
        float y = Wall(0).localPosition.y;
        Play.Do("wait 0.2");
        // A lower y after 0.2 s shows the wall travels downward while its tween runs.
        Assert.True(Wall(0).localPosition.y < y);
        Play.PlayTo(1);
        Play.Do("wait 0.1");
        // The two values are compared as text, so the two-decimal formatting absorbs float noise:
        // right after a point the label is scaled up to 4.
        Assert.Equal(new Vector3(4, 4, 0).ToString(), Play.Find("pointLabel").transform.localScale.ToString());
        // Each survived wall adds one to the saved avoid count.
        Assert.Equal(1, PlayerPrefs.GetInt("avoidCnt"));
        Play.Do("wait 0.5");
        // After one survived wall the next wall tweens for 1.5 s, a tenth of a second less than
        // the first.
        Assert.Equal(1.5f, Wall(0).GetComponent<TweenPosition>().duration);

        Play.StartMode(5);
        Play.Do("wait 0.5");
        // Mode 5 spawns two walls at once.
        Assert.Equal(2, Play.Find("mapRoot").transform.childCount);
        var guide = Play.Find("guide").transform.localPosition.x;
        Assert.InRange(guide, -75, 75);
        Play.Do("wait 1.5");
        // Each wall's inner edge stops one unit past the guide: with guide 10 and width 200, wall
        // 0 sits at -89, so its right edge is at 11, and wall 1 sits at 109, so its left edge is
        // at 9.
        Assert.Equal(guide - Wall(0).GetComponent<UITexture>().width / 2f + 1, Wall(0).localPosition.x, 2);
        Assert.Equal(guide + Wall(1).GetComponent<UITexture>().width / 2f - 1, Wall(1).localPosition.x, 2);
        Play.PlayTo(1);
    }

    [Fact]
    public void DragMovesOnTheModesAxesAtTheSetSpeedAndStaysOnScreen()
    {
        // With touch 1 a 100 pixel drag moves the player 168.75 units, and a 2000 pixel drag
        // leaves it there, so the player is held at that bound.
        Play.Boot(() => PlayerPrefs.SetFloat("touch", 1));
        Play.StartMode(1);
        Play.Do("drag 100 100");
        Assert.Equal(168.75f, Player.localPosition.x, 1);
        Assert.Equal(0, Player.localPosition.y);
        Play.Do("drag 2000 0");
        Assert.Equal(168.75f, Player.localPosition.x, 1);

        // StartMode reloads the scene, so the player starts again from the origin; mode 2 moves
        // only on y.
        Play.StartMode(2);
        Play.Do("drag 100 100");
        Assert.Equal(0, Player.localPosition.x);
        Assert.Equal(168.75f, Player.localPosition.y, 1);

        Play.StartMode(3);
        // Mode 3 follows both axes, and a leftward drag gives a negative x.
        Play.Do("drag -100 100");
        Assert.Equal(-168.75f, Player.localPosition.x, 1);
        Assert.Equal(168.75f, Player.localPosition.y, 1);
    }

    [Fact]
    public void DeathShowsRecordThenResultAndReportsScore()
    {
        Play.Boot();
        Play.Do("click 30 StartBtn");
        Play.PlayTo(2);
        var color = Player.GetComponent<UISprite>().color;
        Play.Do("hit");
        // The player object is destroyed on hit, and the particles take its sprite colour.
        Assert.Null(Play.Find("player"));
        Assert.Equal(color, Play.Find("particles").GetComponent<ParticleAnimator>().colorAnimation[0]);
        Assert.True(Play.Find("GM").GetComponents<AudioSource>()[1].isPlaying);
        // A click right after the record panel appears leaves it open; the same click closes it
        // once another second has passed.
        Play.Do("wait 0.8", "click newRankResult");
        Assert.NotNull(Play.Find("newRankResult"));
        Assert.True(_CIGM._Plugins.adVisible);
        // A score of 2 beats the empty record, so it is saved under mode 1's key and reported to
        // mode 1's leaderboard.
        Assert.Equal(2, PlayerPrefs.GetInt("recode1"));
        Assert.Equal(2, PlayGamesPlatform.Instance.scores["LEADERBOARD_ID_1"]);
        Play.Do("wait 0.3");
        Assert.Equal("SCORED (2)\n\n\n\nCLICK TO RESTART", Play.Text("56 Score"));
        Assert.Contains("leaderboard LEADERBOARD_ID_1: 2", Play.Do("click 58 Ranking"));
        Play.Do("wait 1", "click newRankResult");
        Assert.Null(Play.Find("newRankResult"));
        Assert.False(_CIGM._Plugins.adVisible);

        // A second death at score 0 gives the plain result panel, which shows the mode name, the
        // best score of 2 and the 8 points needed to unlock the next mode.
        Play.Do("hit", "wait 1.2");
        Assert.Equal("HORIZON MODE", Play.Text("51 ModeName"));
        Assert.Equal("SCORED (0)\nBEST\t (2)", Play.Text("52 Score"));
        Assert.Equal("BEST SCORE 8 POINT\nNEXT MODE TO UNLOCK\n\nCLICK TO RESTART", Play.Text("53 Next"));
    }

    [Fact]
    public void UnlockTakesThePanelButTheRecordIsStillSaved()
    {
        Play.Boot();
        Play.Do("click 30 StartBtn");
        // Reaching 8 points in mode 1 unlocks mode 2: the unlock panel replaces the record panel,
        // yet the record of 8 is still saved and the unlock achievement reported.
        Play.PlayTo(8);
        Play.Do("hit", "wait 1.2");
        Assert.NotNull(Play.Find("openResult"));
        Assert.Null(Play.Find("newRankResult"));
        Assert.Equal(2, PlayerPrefs.GetInt("open"));
        Assert.Equal(8, PlayerPrefs.GetInt("recode1"));
        Assert.True(Achieved("ACHIEVEMENT_ID_OPEN_1"));
    }

    [Fact]
    public void MessagesShowOnceEachInARound()
    {
        // With a preset best of 1, collecting each change of the message label until 9 points
        // shows the record message at 2 and the unlock message at 8, each exactly once.
        Play.Boot(() => PlayerPrefs.SetInt("recode1", 1));
        Play.Do("click 30 StartBtn");
        var shown = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 2000 && Play.Text("pointLabel") != "9"; i++)
        {
            Play.Do("");
            var text = Play.Text("messageLabel");
            if (text != "" && text != shown.LastOrDefault()) shown.Add(text);
        }
        Assert.Equal(new[] { "BEST RECODE 2", "NEW MODE OPEN!!" }, shown);
    }

    [Fact]
    public void RestartNewModeMenuAndRankingButtons()
    {
        Play.Boot(() => { PlayerPrefs.SetInt("open", 2); PlayerPrefs.SetInt("recode2", 50); });
        Play.StartMode(2);
        // Restart while the dead round's first wall (1.6 s) still waits: only the new round's wall runs.
        Play.Do("hit", "wait 1.2", "click result", "wait 1");
        Assert.Null(Play.Find("result"));
        Assert.NotNull(Play.Find("player"));
        // Mode 2 spawns two walls, and only the new round's walls are present.
        Assert.Equal(2, Play.Find("mapRoot").transform.childCount);
        Play.PlayTo(1);
        Assert.Contains("leaderboard LEADERBOARD_ID_2: 0", Play.Do("click rankingBtn"));
        // The back key forwards to the platform activity, as the printed line shows.
        Assert.Contains("activity: NativeBack", Play.Do("key escape"));
        Play.Do("click menuBtn", "wait 0.1");
        // Returning through the menu button shows the page of the mode just played.
        Assert.Equal("VERTICAL MODE", Play.Text("24 ModeName"));

        Play.Do("click 30 StartBtn");
        Play.PlayTo(10);
        // Scoring 10 in mode 2 unlocks the next mode, and closing the unlock panel lands on the
        // menu at that mode's page.
        Play.Do("hit", "wait 1.2", "click openResult", "wait 1");
        Assert.Equal("menu", Engine.scene);
        Assert.Equal("FREE MODE", Play.Text("24 ModeName"));
    }

    [Fact]
    public void AchievementsFireOnExactCountsAndOncePerDevice()
    {
        // Starting a round raises the play count from 29 to 30, and each survived wall adds one to
        // the avoid count, so AVOID_50 fires on the second wall, at 50, not the first, at 49.
        Play.Boot(() => { PlayerPrefs.SetInt("playCnt", 29); PlayerPrefs.SetInt("avoidCnt", 48); PlayerPrefs.SetInt("0clear1", 1); });
        Play.StartMode(1);
        Assert.True(Achieved("ACHIEVEMENT_ID_PLAY_30"));
        Play.PlayTo(1);
        Assert.False(Achieved("ACHIEVEMENT_ID_AVOID_50"));
        Play.PlayTo(2);
        Assert.True(Achieved("ACHIEVEMENT_ID_AVOID_50"));
        Play.PlayTo(30);
        Assert.True(Achieved("ACHIEVEMENT_ID_30PT_MODE1"));
        Assert.Equal(1, PlayerPrefs.GetInt("0clear0"));

        PlayGamesPlatform.Instance.achievements.Clear();
        Play.StartMode(2);
        // The play count is now 31, not exactly 30, so PLAY_30 is not reported again.
        Assert.False(Achieved("ACHIEVEMENT_ID_PLAY_30"));
        Play.PlayTo(30);
        // Once 0clear0 has been set in mode 1, reaching 30 in mode 2 reports nothing.
        Assert.False(Achieved("ACHIEVEMENT_ID_30PT_MODE2"));
    }
}
