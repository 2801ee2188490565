/*
 * Pushes a prospecting state update built on the client from serialized settings: each scan cost
 * is converted to a protobuf Quantity and sent with the renewal and free-scan timers, after which
 * the instruction ends.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.WorldMap.Events;
using UnityEngine;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/SendProspectingUpdateEvent")]
    public class SendServerProspectingUpdateTutorialInstruction : TutorialInstruction
    {
        [SerializeField] private int _secondsUntilNextFreeScan;
        [SerializeField] private List<SerializableQuantity> _nextScanCosts;

        /// <summary>
        /// Defaults to 3600 seconds, one hour, for newly created assets.
        /// </summary>
        [SerializeField] private int _secondsUntilNextRenewal = 3600;

        public override void Begin()
        {
            var nextScanCostsCount = _nextScanCosts.Count;
            // Capacity matches the source count, and the loop keeps the same order; an empty cost
            // list in the asset gives an empty list here.
            var convertedScanCosts = new List<Quantity>(nextScanCostsCount);

            for (var i = 0; i < nextScanCostsCount; i++)
            {
                var serializableQuantity = _nextScanCosts[i];
                convertedScanCosts.Add(serializableQuantity.ToQuantity());
            }

            EventsManager.SendEvent(new ServerProspectingUpdateEvent()
                .Set(_secondsUntilNextRenewal, convertedScanCosts, _secondsUntilNextFreeScan));

            End();
        }
    }
}
