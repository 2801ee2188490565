/*
 * Confirmation dialog for changing the alliance symbol. Besides the consumable base setup, it
 * spawns a content widget that receives the requested symbol id.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class AllianceChangeSymbolConfirmationDialog : AllianceConsumableConfirmationDialogBase<AllianceChangeSymbolConfirmationDialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(AllianceChangeSymbolConfirmationDialogContent))] 
        protected SlotContent SymbolContent;
        
        protected override IPromise InitializeData()
        {
            // A fresh content parameters object is built from Model.NewSymbolId on each
            // initialization instead of using the slot's serialized parameters.
            return Promise.All(base.InitializeData(), SpawnContentInLayout(SymbolContent, new AllianceChangeSymbolConfirmationDialogContentParameters(Model.NewSymbolId)));
        }
    }
}
