/*
 * Sends one march update built from serialized data, then ends. The march comes from the template
 * combined with status, army, origin and target tiles, duration and version. It is wrapped with
 * the configured update reason and sent in a ServerUpdateMarchesNoticeEvent that has no removed
 * marches.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;


namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ReturnMarchToPlayerBase")]
    public class ReturnMarchToPlayerBaseTutorialInstruction : TutorialInstruction
    {
        /// <summary>
        /// FormerlySerializedAs lets assets that stored these values under the listed names still
        /// load into the private fields.
        /// </summary>
        [Header("Player Info")]
        [SerializeField]
        [FormerlySerializedAs("PlayerBaseId")]
        private WodIdAsset _playerBaseId;

        [Header("Position Data")]
        [SerializeField]
        [FormerlySerializedAs("OriginPosition")]
        private SerializableTilePosition _originPosition;

        [SerializeField]
        [FormerlySerializedAs("TargetPosition")]
        private SerializableTilePosition _targetPosition;

        [Header("March Data")]
        [SerializeField]
        private SerializableMarch _march;

        [SerializeField]
        [FormerlySerializedAs("Duration")]
        private int _duration = 5;

        [SerializeField]
        [FormerlySerializedAs("Version")]
        private int _version = 2;

        [SerializeField]
        [FormerlySerializedAs("Army")]
        private List<SerializableQuantity> _army;

        [SerializeField]
        [FormerlySerializedAs("UpdateReason")]
        private MarchUpdateReason _updateReason;

        [SerializeField]
        [FormerlySerializedAs("MarchStatus")]
        private MarchStatus _marchStatus;

        float _serverMarchUnitTilesPerHour;

        public override void Begin()
        {
            // With default fields the march gets duration 5 and version 2. The fifth argument is
            // always 0.
            var march = _march.GetMarch(_marchStatus, _army, _originPosition, _targetPosition, 0, _duration, _version);
            var updatedMarch = new UpdatedMarch
            {
                March = march,
                Reason = _updateReason
            };

            var updatedMarchesList = new List<UpdatedMarch>
            {
                updatedMarch
            };
            
            // The removed-marches list is empty, so this notice only carries the one updated
            // march.
            EventsManager.SendEvent<ServerUpdateMarchesNoticeEvent>(new ServerUpdateMarchesNoticeEvent().Set(updatedMarchesList, new List<RemovedMarch>()));
            End();
        }
    }
}
