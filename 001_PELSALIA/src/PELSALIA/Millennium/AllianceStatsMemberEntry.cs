/*
 * Shows one alliance member's row, with the might value as a localized number and the player's
 * name as the title. InitializeData spawns both labels from the model. OnDataChanged writes the
 * new model values into those labels through As<LabelWidget>() and then defers to the base, so the
 * labels must already have been spawned.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.Localization;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;
    
    /// <summary>
    /// Widget definition.
    /// </summary>
    [SlotParent(typeof(EntryList))]
    public class AllianceStatsMemberEntry : Widget<AllianceStatsMemberEntryParameters>
    {
        #region Slot definitions

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AmountText;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent TitleText;

        #endregion

        #region Widget interface

        /// <summary>
        /// Initializes the data provider.
        /// </summary>
        protected override IPromise InitializeData()
        {
            // The same Number formatting is used in OnDataChanged, so a row looks the same at
            // creation and after an update.
            AmountText.Parameters.LocalizedText = Systems.Get<LocalizationSystem>().Number(Model.MightValue);
            TitleText.Parameters.LocalizedText = Model.PlayerName;

            return Promise.All(
                SpawnContentInLayout(AmountText, AmountText.Parameters),
                SpawnContentInLayout(TitleText, TitleText.Parameters)
            );
        }
        
        protected override IPromise OnDataChanged()
        {
            AmountText.As<LabelWidget>().SetTextRaw(Systems.Get<LocalizationSystem>().Number(Model.MightValue));
            TitleText.As<LabelWidget>().SetTextRaw(Model.PlayerName);

            return base.OnDataChanged();
        }

        #endregion

    }
}
