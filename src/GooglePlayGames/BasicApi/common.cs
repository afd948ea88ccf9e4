namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Function signature for encryption/decryption callbacks used by
    /// snapshots when encrypting or decrypting data.
    /// </summary>
    /// <param name="encrypt">If <c>true</c> we are encrypting, otherwise decrypting</param>
    /// <param name="data">Data.</param>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);

    /// <summary>
    /// Identifies the delegate which is called when an invitation for the player is
    /// received.  An invitation is received when another player starts a multiplayer game
    /// with this player. You register this callback on the singleton
    /// <see cref="GooglePlayGames.BasicApi.IPlayGamesClient"/>.
    /// </summary>
    public delegate void InvitationReceivedDelegate(
        GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,
        bool shouldAutoAccept);
}
