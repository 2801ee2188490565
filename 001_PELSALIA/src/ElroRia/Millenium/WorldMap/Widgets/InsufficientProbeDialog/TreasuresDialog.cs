/*
 * Copies the model's entry list into the content slot parameters, then returns a promise combining
 * base initialization with spawning that content into the layout.
 */
using ElroRia.Millenium.WorldMap.Prospecting.Widgets.TreasuresDialog;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Widgets.InsufficientProbeDialog
{
    public class TreasuresDialog : DialogWidget<TreasuresDialogParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent _content;

        protected override IPromise InitializeData()
        {
            _content.Parameters.EntriesParameters = Model.EntryParameters;
                
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(_content, _content.Parameters)
            );
        }
    }
}
