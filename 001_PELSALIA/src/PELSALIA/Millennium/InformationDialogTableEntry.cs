/*
 * List entry that shows one table row of up to three text cells. InitializeData spawns the cells
 * one after another, in order. When a cell's model text is null or empty, that cell gets a
 * resolved promise and its slot stays empty. Otherwise the text is copied into the label's
 * parameters before spawning.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class InformationDialogTableEntry : ListEntry<InformationDialogTableEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _firstCell;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _secondCell;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _thirdCell;


        protected override IPromise InitializeData()
        {
            // Method groups are passed rather than calls, so each cell starts only after the
            // previous one's promise resolves.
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
                // The text must be written first because the spawn receives these same parameters.
                _firstCell.Parameters.Text = Model.FirstCell;
                return SpawnContentInLayout(_firstCell, _firstCell.Parameters);
            }
            return Promise.Resolved();
        }

        private IPromise SpawnSecondCell()
        {
            if (!string.IsNullOrEmpty(Model.SecondCell))
            {
                _secondCell.Parameters.Text = Model.SecondCell;
                return SpawnContentInLayout(_secondCell, _secondCell.Parameters);
            }
            return Promise.Resolved();
        }

        private IPromise SpawnThirdCell()
        {
            if (!string.IsNullOrEmpty(Model.ThirdCell))
            {
                _thirdCell.Parameters.Text = Model.ThirdCell;
                return SpawnContentInLayout(_thirdCell, _thirdCell.Parameters);
            }
            return Promise.Resolved();
        }
    }
}
