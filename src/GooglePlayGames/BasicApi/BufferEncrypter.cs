namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// This delegate is used to encrypt outbound or decrypt inbound buffers.
    /// </summary>
    /// <param name='encrypt'>If true, encrypt the data, otherwise decrypt.</param>
    /// <param name='data'>Data.</param>
    public delegate byte[] BufferEncrypter (bool encrypt, byte[] data);
}
