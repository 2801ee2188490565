/*
 * Region chat tab: it takes its channel name from the chat system's region channel, shows that
 * name as the tab title with a settings button chosen by a serialized flag, and reports itself as
 * the active tab with the GlobaleChat channel type.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Chat.Widgets
{
    /// <summary>
    /// Chat tab for the region channel of the player's base.
    /// </summary>
    public class RegionChatTab : ChatTab
    {
        [SerializeField] private bool showSettingsbutton;

        protected override void SetChannelName()
        {
            ChannelName = Systems.Get<ChatSystem>().RegionChannelName;
        }

        protected override ChatTabHeaderParameters GetChatHeaderParameters()
        {
            return new ChatTabHeaderParameters
            {
                TabTitle = ChannelName,
                ShowSettings = showSettingsbutton
            };
        }

        protected override void SendActiveChatTabChanged()
        {
            EventsManager.SendEvent(new ActiveChatTabChanged().Set(ChatChannelType.GlobaleChat));
        }
    }
}
