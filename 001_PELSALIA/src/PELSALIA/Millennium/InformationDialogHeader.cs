/*
 * Spawns a dialog header's description label and icon image in parallel from their slots'
 * serialized parameters, and initialization finishes when both exist.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class InformationDialogHeader : Widget<InformationDialogHeaderParameters>
    {
        [SlotConstrain(typeof(LabelWidget))] [SerializeField]
        protected LabelSlotContent Description;

        [SerializeField] [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Icon;

        protected override IPromise InitializeData()
        {
            return Promise.All(SpawnContentInLayout(Description, Description.Parameters),
                SpawnContentInLayout(Icon, Icon.Parameters));
        }
    }
}
