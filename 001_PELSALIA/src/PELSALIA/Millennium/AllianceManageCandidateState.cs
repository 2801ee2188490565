namespace PELSALIA.Millennium
{
    /// <summary>
    /// Holds the required action
    /// </summary>
    public enum AllianceManageCandidateState
    {
        ///<value>Blocks alliance</value>
        BlockAlliance,

        ///<value>Blocks player</value>
        BlockPlayer,

        ///<value>Unblocks alliance</value>
        UnblockAlliance,

        ///<value>Unblocks player</value>
        UnblockPlayer,

        ///<value>Mutes player</value>
        MutePlayer,

        ///<value>Unmutes player</value>
        UnmutePlayer,
    }
}
