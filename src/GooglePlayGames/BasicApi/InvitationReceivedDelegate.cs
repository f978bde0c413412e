namespace GooglePlayGames.BasicApi
{
    using System;
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Delegate called when an <see cref="Invitation"/> is received.
    /// </summary>
    public delegate void InvitationReceivedDelegate (Invitation invitation, bool shouldAutoAccept);
}
