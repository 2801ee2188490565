/*
 * Builds one chat message row from two spawned parts, the message body and the sender's avatar.
 * The body comes first for the player's own messages and the avatar first for other players'
 * messages. That order is fixed when the parts are spawned, so a data change that flips the
 * own-message flag disposes both parts and spawns them again, while other changes update the
 * cached parts in place.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Chat.Widgets
{
    public class ChatEntry : ListEntry<ChatTextBodyParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ChatEntryMessage))]
        protected SlotContent ChatOwnTextBody;
        
        [SerializeField]
        [SlotConstrain(typeof(ChatEntryAvatar))]
        protected SlotContent ChatPlayerIcon;
        
        /// <summary>
        /// The own-message flag that the current layout was built with.
        /// </summary>
        private bool _isCurrentOwnMessage;
        
        private ChatEntryMessage _chatTextBody;
        private ChatEntryAvatar _chatPlayerIcon;
        
        protected override IPromise InitializeData()
        {
            _isCurrentOwnMessage = Model.IsOwnMessage;
            
            if (Model.IsOwnMessage)
            {
                return base.InitializeData().ThenSequence(
                    () => SpawnContentInLayout(ChatOwnTextBody, Model), 
                    () => SpawnContentInLayout(ChatPlayerIcon, Model));
            }
            
            return base.InitializeData().ThenSequence(
                () => SpawnContentInLayout(ChatPlayerIcon, Model),
                () => SpawnContentInLayout(ChatOwnTextBody, Model));
        }
        
        public override void OnInitialized()
        {
            // Cached after spawning so OnDataChanged can update the parts without rebuilding them.
            _chatTextBody = ChatOwnTextBody.As<ChatEntryMessage>();
            _chatPlayerIcon = ChatPlayerIcon.As<ChatEntryAvatar>();
            base.OnInitialized();
        }

        protected override IPromise OnDataChanged()
        {
            if (_isCurrentOwnMessage != Model.IsOwnMessage)
            {
                ChatOwnTextBody.Dispose();
                ChatPlayerIcon.Dispose();
                
                return InitializeData();
            }

            _chatPlayerIcon.UpdateData(Model);
            _chatTextBody.UpdateData(Model);
            
            return base.OnDataChanged();
        }

        /// <summary>
        /// Does nothing until the row has been initialized.
        /// </summary>
        public void OnTimeStampsUpdated()
        {
            if (_chatTextBody != null)
            {
                _chatTextBody.UpdateTimeStamp();
            }
        }
    }
}
