using System;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Delegate that is called whenever a Turn-Based match is loaded.
    /// It is called with the match that was loaded and a boolean denoting whether or not
    /// the game should auto-launch.
    /// </summary>
    public delegate void MatchDelegate (TurnBasedMatch match, bool shouldAutoLaunch);
}
