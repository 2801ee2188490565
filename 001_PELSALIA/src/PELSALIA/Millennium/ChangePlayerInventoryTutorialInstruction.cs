/*
 * Injects a configured inventory as if the server had sent it. The serializable quantities are
 * converted to Quantity values and broadcast in a ServerInventoryUpdatedEvent, and the step ends
 * at once with no revert.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ChangePlayerInventory")]
    public class ChangePlayerInventoryTutorialInstruction : TutorialInstruction
    {
        public List<SerializableQuantity> InventoryList;

        public override void Begin()
        {
            List<Quantity> quantities = SerializableQuantityExtensions.ToQuantityList(InventoryList);

            ServerInventoryUpdatedEvent msg = new ServerInventoryUpdatedEvent().Set(quantities);
            EventsManager.SendEvent(msg);
            End();
        }
    }
}
