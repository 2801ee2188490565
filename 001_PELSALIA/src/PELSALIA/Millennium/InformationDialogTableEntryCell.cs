/*
 * Widget that copies its model's text and localization key into a label slot and then spawns that
 * label.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class InformationDialogTableEntryCell : Widget<StringParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent CellContent;

        protected override IPromise InitializeData()
        {
            CellContent.Parameters.Text = Model.Text;
            CellContent.Parameters.LocId = Model.LocKey;

            return SpawnContentInLayout(CellContent, CellContent.Parameters);
        }
    }
}
