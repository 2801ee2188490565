/*
 * Header row widget with three label cells, spawned one after another in order. A cell is spawned
 * only when the matching model text is non-empty. Unlike the table entry, no text is copied from
 * the model, so each label shows whatever its slot parameters already hold.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class InformationDialogTableHeader : Widget<InformationDialogTableEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _firstCell;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _secondCell;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _thirdCell;


        protected override IPromise InitializeData()
        {
            var promises = Promise.Sequence(
                SpawnFirstCell,
                SpawnSecondCell,
                SpawnThirdCell);

            return promises;
        }

        private IPromise SpawnFirstCell()
        {
            if (!string.IsNullOrEmpty(Model.FirstCell))
            {
                // Model.FirstCell only decides whether this cell appears; the label's own
                // parameters are passed on unchanged.
                return SpawnContentInLayout(_firstCell, _firstCell.Parameters);
            }
            return Promise.Resolved();
        }

        private IPromise SpawnSecondCell()
        {
            if (!string.IsNullOrEmpty(Model.SecondCell))
            {
                return SpawnContentInLayout(_secondCell, _secondCell.Parameters);
            }
            return Promise.Resolved();
        }

        private IPromise SpawnThirdCell()
        {
            if (!string.IsNullOrEmpty(Model.ThirdCell))
            {
                return SpawnContentInLayout(_thirdCell, _thirdCell.Parameters);
            }
            return Promise.Resolved();
        }
    }
}
