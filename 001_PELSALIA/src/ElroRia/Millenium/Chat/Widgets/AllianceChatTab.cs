/*
 * Chat tab for the player's alliance: it builds its channel name and header title from the current
 * PlayerAlliance and reports the alliance chat type as its tab type.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Chat.Widgets
{
    public class AllianceChatTab : ChatTab
    {
        [SerializeField] private bool showSettingsbutton;
        /// <summary>
        /// Must equal ChatSystem's alliance prefix, or the name built here will not match the
        /// channel that the system joins.
        /// </summary>
        [SerializeField] private string _channelPrefix = "alliance_";

        protected override void SetChannelName()
        {
            // Without an alliance, both the channel name and the title are empty.
            ChannelName = Systems.Get<AllianceSystem>().PlayerAlliance != null
                ? _channelPrefix + Systems.Get<AllianceSystem>().PlayerAlliance.AllianceId
                : string.Empty;
        }

        protected override ChatTabHeaderParameters GetChatHeaderParameters()
        {
            var tabTitle = Systems.Get<AllianceSystem>().PlayerAlliance != null
                ? Systems.Get<AllianceSystem>().PlayerAlliance.AllianceName
                : string.Empty;

            return new ChatTabHeaderParameters
            {
                TabTitle = tabTitle,
                ShowSettings = showSettingsbutton
            };
        }
        
        protected override void SendActiveChatTabChanged()
        {
            EventsManager.SendEvent(new ActiveChatTabChanged().Set(ChatChannelType.AllianceChat));
        }
    } 
}
