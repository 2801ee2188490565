using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Chat.Widgets
{
    /// <summary>
    /// The chat footer's channel indicator: which of the active channels the footer shows
    /// (0 the region channel, 1 the alliance channel), named by the channel's label.
    /// </summary>
    public class ChatFooterChannel : Widget<WidgetParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent ChannelName;

        /// <summary>
        /// One name a channel index.
        /// </summary>
        [SerializeField]
        private List<LocalizationKey> _channelNames = new List<LocalizationKey>();

        private int _state;

        protected override IPromise InitializeData()
        {
            ChannelName.Parameters.LocId = NameOf(_state);
            return SpawnContentInLayout(ChannelName, ChannelName.Parameters);
        }

        /// <summary>
        /// Moves to the next channel (or the previous one), round the active channels.
        /// </summary>
        public int ChangeState(bool swipeRight)
        {
            int count = Systems.Get<ChatSystem>().GetActiveChannels().Count;
            if (count == 0)
                return ChangeState(0);
            return ChangeState((_state + (swipeRight ? 1 : count - 1)) % count);
        }

        public int ChangeState(int state)
        {
            _state = state;
            LabelWidget label = ChannelName.As<LabelWidget>();
            LocalizationKey name = NameOf(state);
            if (label != null && name != null)
                label.SetText(name);
            return _state;
        }

        public void ResetChannel()
        {
            ChangeState(0);
        }

        private LocalizationKey NameOf(int state)
        {
            return state >= 0 && state < _channelNames.Count ? _channelNames[state] : null;
        }
    }
}
