/*
 * Row widget used by the incentivized alliance lists. It copies its model's localization key and
 * icon id into a label slot and an image slot, then spawns both together. The serializable
 * parameters class lets rows be configured in the inspector.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class IncentivizedAllianceDialogEntry : Widget<IncentivizedAllianceDialogEntryParameters>
    {
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Description;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Icon;

        protected override IPromise InitializeData()
        {
            // The slot parameters are set before spawning so that the spawned label and image
            // receive them.
            Description.Parameters.LocId = Model.LocalizationKey;
            Icon.Parameters.SpriteId = Model.IconId;

            return Promise.All(SpawnContentInLayout(Description, Description.Parameters),
                               SpawnContentInLayout(Icon, Icon.Parameters));
        }
    }

    [System.Serializable]
    public class IncentivizedAllianceDialogEntryParameters : WidgetParameters
    {
        public LocalizationKey LocalizationKey;
        public string IconId;

        /// <summary>
        /// Assigns both fields and returns the same instance so calls can be chained.
        /// </summary>
        public IncentivizedAllianceDialogEntryParameters Set(LocalizationKey localizationKey, string iconId)
        {
            LocalizationKey = localizationKey;
            IconId = iconId;
            return this;
        }
    }
}
