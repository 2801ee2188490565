namespace Core.Payment
{
    /// <summary>
    /// The message ids the payment module's requests travel under on the game server, and the
    /// application's package name.
    /// </summary>
    public class NetworkSettings
    {
        public string PPLPackageName { get; private set; }
        public int OTL { get; private set; }
        public int FTA { get; private set; }
        public int VPP { get; private set; }
        public int PPL { get; private set; }

        public void SetPPLPackageName(string packageName)
        {
            PPLPackageName = packageName;
        }

        public void SetOTL(int messageId)
        {
            OTL = messageId;
        }

        public void SetFTA(int messageId)
        {
            FTA = messageId;
        }

        public void SetVPP(int messageId)
        {
            VPP = messageId;
        }

        public void SetPPL(int messageId)
        {
            PPL = messageId;
        }
    }
}
