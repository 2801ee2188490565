/*
 * Confirmation dialog for renaming an alliance, listing the current tag and name above the
 * proposed ones. It reads the player's alliance from AllianceSystem and builds four label entries.
 * It then spawns them into the entry list while the consumable base dialog sets up its buttons and
 * message.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class AllianceChangeNameTagConfirmationDialog : 
        AllianceConsumableConfirmationDialogBase<AllianceChangeNameTagConfirmationDialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(EntryList))] 
        protected EntryListSlotContent Labels;
        [SerializeField] 
        private TextStyleConfig _titleTextStyle;
        [SerializeField] 
        private TextStyleConfig _nameTagTextStyle;

        [SerializeField] 
        private LocalizationKey _currentTagNameDescription;
        [SerializeField] 
        private LocalizationKey _newTagNameDescription;
        [SerializeField] 
        private LocalizationKey _nameTagKey;
        
        protected override IPromise InitializeData()
        {
            Labels.Parameters.EntriesParameters = GetEntryParameters();
            return Promise.All(base.InitializeData(), SpawnContentInLayout(Labels, Labels.Parameters));
        }

        /// <summary>
        /// Entry order is: description, current value, description, new value. Both values are
        /// formatted by the same key, with the tag first and then the name.
        /// </summary>
        private List<object> GetEntryParameters()
        {
            // PlayerAlliance is used without a null check, so the player must be in an alliance
            // when this dialog initializes.
            var alliance = Systems.Get<AllianceSystem>().PlayerAlliance;
            var result = new List<object>();
            result.Add(new LabelParameters {LocId = _currentTagNameDescription, TextStyle = _titleTextStyle});
            result.Add(new LabelParameters {Text = _nameTagKey.Text(alliance.AllianceTag,alliance.AllianceName), TextStyle = _nameTagTextStyle});
            result.Add(new LabelParameters {LocId = _newTagNameDescription, TextStyle = _titleTextStyle});
            // A null or empty new value falls back to the current one. For example, if only the
            // name changes, the entry shows the current tag with the new name.
            result.Add(new LabelParameters {Text = _nameTagKey.Text(
                string.IsNullOrEmpty(Model.NewTag) ? alliance.AllianceTag : Model.NewTag,
                string.IsNullOrEmpty(Model.NewName) ? alliance.AllianceName : Model.NewName), TextStyle = _nameTagTextStyle});
            return result;
        }
    }
}
