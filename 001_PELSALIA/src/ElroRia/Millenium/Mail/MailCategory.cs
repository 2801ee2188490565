namespace ElroRia.Millenium.Mail
{
    /// <summary>
    /// The game's mail categories as the server numbers them (Com.Elroria.Millennium.Protobuf.Mail.Category).
    /// </summary>
    public enum MailCategory
    {
        Saved = 5,
    }
}
