namespace ElroRia.Moonshots.CoreNetwork
{
    /// <summary>
    /// Message ids of the account, base and alliance commands.
    /// Numbers the commands and notices go out under. Where a comment beside a command gives its
    /// number, that number is used; the others are free numbers (600 and up) that no other command uses.
    /// </summary>
    public enum MessageId
    {
        NETWORK_RPC_CREATE_ALLIANCE = 64,
        NETWORK_RPC_LEAVE_ALLIANCE = 93,
        NETWORK_RPC_CHANGE_ALLIANCE_MEMBER_RANK = 94,
        NETWORK_RPC_TRANSFER_ALLIANCE_LEADER = 95,
        NETWORK_RPC_DISBAND_ALLIANCE = 96,
        NETWORK_RPC_KICK_ALLIANCE_MEMBERS = 97,
        NETWORK_RPC_GET_ALLIANCE_MEMBERS = 98,
        NETWORK_RPC_CHANGE_ALLIANCE_NAME_TAG = 99,
        NETWORK_RPC_BLOCK_UNBLOCK_PLAYERS = 103,
        NETWORK_RPC_BLOCK_UNBLOCK_ALLIANCES = 104,
        NETWORK_RPC_GET_ALLIANCE = 108,
        NETWORK_RPC_SEEK_FOR_ALLIANCE_HELP = 121,
        NETWORK_RPC_HELP_ALLIANCE_MEMBERS = 122,
        NETWORK_RPC_GET_ALLIANCE_HELP = 123,
        NETWORK_RPC_CHANGE_ALLIANCE_SYMBOL = 139,
        NETWORK_RPC_CHANGE_ALLIANCE_LANGUAGE = 142,
        AccountApplicationEnteredBackgroundRequest = 637,
        AccountApplicationEnteredForegroundRequest = 638,
        AllianceCancelSentInvitesRequest = 639,
        AllianceDecideCandidateApplicationRequest = 640,
        AllianceFindPlayersToJoinAllianceRequest = 641,
        AllianceGetAllianceCandidatesForPlayerRequest = 642,
        AllianceGetBlockedAlliancesRequest = 643,
        AllianceGetBlockedPlayersRequest = 644,
        AllianceJoinAllianceRequest = 645,
        AllianceRemindAllianceCandidateRequest = 646,
        AllianceSendAllianceInviteRequest = 647,
        AllianceSetAllianceOpenRecruitmentOptionRequest = 648,
        BaseActivatePeaceShieldRequest = 649,
        BaseBuyMainBasePremiumSlotRequest = 650,
        BaseChangeBaseStabilizeTimeCheatRequest = 651,
        ExecuteDelayedRunnableCheatRequest = 652,
    }
}
