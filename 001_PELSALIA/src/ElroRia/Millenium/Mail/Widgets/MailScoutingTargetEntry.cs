/*
 * Shows one scouting target in a mail: player name, power, icon, target name and position, all
 * supplied as ready-made strings by MailScoutingTargetEntryParameters.
 */
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    /// <summary>
    /// Display values for a scouting target; PlayerPower and TargetPosition are already formatted
    /// text, not numbers.
    /// </summary>
    public class MailScoutingTargetEntryParameters : WidgetParameters
    {
        public string PlayerName;

        public string PlayerPower;

        public string PlayerIconSpriteId;

        public bool IsMercenaryBase;

        public string TargetPosition;

        public string TargetName;
    }

    /// <summary>
    /// List entry that copies its parameters into five label and image slots.
    /// </summary>
    public sealed class MailScoutingTargetEntry : ListEntry<MailScoutingTargetEntryParameters>
    {
#region UI_SLOTS

        [SerializeField]
        [SlotConstrain(typeof (LabelWidget))]
        private LabelSlotContent PlayerName;

        [SerializeField]
        [SlotConstrain(typeof (LabelWidget))]
        private LabelSlotContent PlayerPower;

        [SerializeField]
        [SlotConstrain(typeof (LabelWidget))]
        private LabelSlotContent TargetName;

        [SerializeField]
        [SlotConstrain(typeof (LabelWidget))]
        private LabelSlotContent TargetLocation;

        [SerializeField]
        [SlotConstrain(typeof (ImageWidget))]
        private ImageSlotContent Icon;

#endregion UI_SLOTS

        protected override IPromise InitializeData()
        {
            PlayerName.Parameters.Text = Model.PlayerName;
            PlayerPower.Parameters.Text = Model.PlayerPower;
            TargetName.Parameters.Text = Model.TargetName;
            TargetLocation.Parameters.Text = Model.TargetPosition;
            Icon.Parameters.SpriteId = Model.PlayerIconSpriteId;

            // Promise.All starts every spawn together and resolves when all of them finish. For a
            // mercenary base the power label is replaced by a resolved promise, so that slot is
            // never spawned.
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(PlayerName, PlayerName.Parameters),
                Model.IsMercenaryBase ? Promise.Resolved() : SpawnContentInLayout(PlayerPower, PlayerPower.Parameters),
                SpawnContentInLayout(TargetName, TargetName.Parameters),
                SpawnContentInLayout(TargetLocation, TargetLocation.Parameters),
                SpawnContentInLayout(Icon, Icon.Parameters)
            );
        }
    }
}
