/*
 * A list entry widget that spawns one LabelWithImage per label into its layout. It merges the
 * slots set up in the inspector with the model's label parameters. InitializeData starts the base
 * initialization and the spawn together, and it resolves through Promise.All over both promises.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {

    [System.Serializable]
    public class LabelWithImageListEntry : ListEntry<LabelWithImageListEntryParameters> {
        [SlotConstrain(typeof(LabelWithImage))]
        [SerializeField]
        protected List<LabelWithImageSlotContent> Labels;
        [SerializeField]
        [SlotConstrain(typeof(LabelWithImage))]
        protected SlotContent Default;

        protected override IPromise InitializeData() {
            List<IPromise> promises = new List<IPromise>();
            promises.Add(base.InitializeData());
            // GetParameters runs as an argument before the spawn call, so any slots it appends to
            // Labels are already in the list the spawn receives.
            promises.Add(base.SpawnContentInLayout<LabelWithImageSlotContent>(Labels, GetParameters()));
            return Promise.All(promises);
        }

        private List<object> GetParameters() {
            List<object> list = new List<object>();
            // The loop runs to the larger of the two counts. With 2 configured Labels and 3 model
            // entries, it runs for i = 0..2 and appends one slot at i = 2. When the model list is
            // null, it runs over Labels only.
            for (int i = 0; (Model.LabelParameters != null && i < Model.LabelParameters.Count) || i < Labels.Count; i++) {
                LabelWithImageParameters element = new LabelWithImageParameters();
                if (i >= Labels.Count) {
                    // The new slot reuses Default's Content and SlotId and holds this element as
                    // its Parameters. It stays in Labels afterwards, so a later call finds it
                    // already configured.
                    LabelWithImageSlotContent slotContent = new LabelWithImageSlotContent() { Content = Default.Content, SlotId = Default.SlotId, Parameters = element };
                    Labels.Add(slotContent);
                }
                else {
                    element.CopyFrom(Labels[i].Parameters);                    
                }
                
                // Model values are applied after the slot's own values, so they are copied last
                // for indices that both lists share.
                if(Model.LabelParameters != null && i < Model.LabelParameters.Count) {
                    element.CopyFrom(Model.LabelParameters[i]);
                }
                list.Add(element);
            }
            return list;
        }
    }

    [System.Serializable]
    public class LabelWithImageListEntryParameters : WidgetParameters {
        public List<LabelWithImageParameters> LabelParameters;        
    }

    [System.Serializable]
    public class LabelWithImageListEntrySlotContent : SlotContent {
        public LabelWithImageListEntryParameters Parameters = new LabelWithImageListEntryParameters();
    }
}
