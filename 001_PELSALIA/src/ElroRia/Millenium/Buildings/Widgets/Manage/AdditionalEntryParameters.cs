/*
 * List entry showing a name label above a nested list of rows, both taken from
 * AdditionalEntryParameters. UpdateParameters copies the model into the slot parameters. The
 * initial spawn uses them directly; on data change the existing label and list are updated in
 * place instead of being respawned.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Buildings.Widgets.Manage
{
    [System.Serializable]
    public class AdditionalEntry : ListEntry<AdditionalEntryParameters>
    {
        [SerializeField] [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent EntryName;
        
        [SerializeField] [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent AttributeTexts;

        protected override IPromise InitializeData()
        {
            UpdateParameters();

            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(EntryName, EntryName.Parameters),
                () => SpawnContentInLayout(AttributeTexts, AttributeTexts.Parameters)
            );
        }

        private void UpdateParameters()
        {
            EntryName.Parameters.Text = Model.EntryName;
            AttributeTexts.Parameters.EntriesParameters = Model.RowsParameters;
        }

        protected override IPromise OnDataChanged()
        {
            UpdateParameters();
            
            // The spawned widgets do not pick up the new slot parameters by themselves, so the
            // text and rows are pushed to them here.
            EntryName.As<LabelWidget>().SetText(Model.EntryName);
            AttributeTexts.As<EntryList>().UpdateData(AttributeTexts.Parameters);

            return base.OnDataChanged();
        }
    }
    
    [System.Serializable]
    public class AdditionalEntryParameters : WidgetParameters
    {
        public string EntryName;
        /// <summary>
        /// Assigned as the nested list's EntriesParameters; each object becomes one row entry.
        /// </summary>
        public List<object> RowsParameters;
    }
}
