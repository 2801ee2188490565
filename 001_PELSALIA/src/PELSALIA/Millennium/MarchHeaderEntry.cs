/*
 * Shows a row of labels, one for each LabelParameters entry in the model.
 * UpdateComponentsParameters rebuilds Texts by copying the Default slot's content and slot id once
 * per model entry, and spawning then creates one label per copy. When the data changes, the labels
 * already spawned are disposed before the list is rebuilt and spawned again.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchHeaderEntry : ListEntry<MarchHeaderEntryParameters>
    {
        /// <summary>
        /// Filled at runtime from Default and the model, so any serialized items are replaced.
        /// </summary>
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected List<LabelSlotContent> Texts;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent Default;

        protected override IPromise InitializeData()
        {
            UpdateComponentsParameters();

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout<LabelSlotContent>(Texts, text => text.Parameters));
        }

        public override void Dispose()
        {
            Model = null;
            base.Dispose();
            // Cleared after base disposal so that no stale slot contents remain for a later
            // initialization.
            Texts.Clear();
        }

        protected override IPromise OnDataChanged()
        {
            for (int i = 0; i < Texts.Count; i++)
            {
                // Disposes the labels that are currently spawned; the Clear in
                // UpdateComponentsParameters drops only the references to them.
                Texts[i].Dispose();
            }

            UpdateComponentsParameters();
            UpdateComponentsData();
            return base.OnDataChanged();
        }

        private void UpdateComponentsParameters()
        {
            Texts.Clear();
            for (int i = 0; i < Model.Texts.Count; i++)
            {
                // A model with three texts produces three slot contents that share Default's
                // content and SlotId but each have their own parameters.
                var textPrefab = new LabelSlotContent()
                {
                    Content = Default.Content,
                    SlotId = Default.SlotId,
                    Parameters = Model.Texts[i]
                };
                Texts.Add(textPrefab);
            }
        }

        private void UpdateComponentsData()
        {
            // The promise is not returned, so base.OnDataChanged proceeds without waiting for the
            // labels to spawn.
            Promise.All(
                SpawnContentInLayout<LabelSlotContent>(Texts, text => text.Parameters));
        }
    }
}
