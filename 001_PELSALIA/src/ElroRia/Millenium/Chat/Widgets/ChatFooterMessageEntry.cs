/*
 * Shows one sender name and one message text from the model. InitializeData fills the label
 * parameters and spawns both labels after the base entry; OnDataChanged rewrites the spawned
 * labels in place when the list gives this entry new data.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Chat.Widgets
{
    /// <summary>
    /// One line of the chat footer's message list.
    /// </summary>
    public class ChatFooterMessageEntry : ListEntry<ChatFooterMessageEntryParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent PlayerName;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Message;

        protected override IPromise InitializeData()
        {
            // Set before spawning, because each label takes its first text from these parameters.
            PlayerName.Parameters.Text = Model.Name;
            Message.Parameters.Text = Model.Text;
            return base.InitializeData().ThenSequence(
                () => SpawnContentInLayout(PlayerName, PlayerName.Parameters),
                () => SpawnContentInLayout(Message, Message.Parameters));
        }

        protected override IPromise OnDataChanged()
        {
            // Needs the labels that InitializeData spawned.
            PlayerName.As<LabelWidget>().SetTextRaw(Model.Name);
            Message.As<LabelWidget>().SetTextRaw(Model.Text);
            return base.OnDataChanged();
        }
    }
}
