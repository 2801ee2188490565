/*
 * Widget that hands the model's entry parameters to its entry list slot and spawns that list into
 * its layout.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class InformationDialogTable : Widget<InformationDialogTableParameters>
    {
        [SerializeField, SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent _tableList;
        

        protected override IPromise InitializeData()
        {
            _tableList.Parameters.EntriesParameters = Model.EntriesParameters;

            // Sequence is given a factory, so the spawn starts when the sequence runs it.
            return Promise.Sequence(
                () => SpawnContentInLayout(_tableList, _tableList.Parameters)
            );
        }
    }
}
