/*
 * Injects a scripted march as if it came from the server. The march runs from the player base to
 * the target with the configured army and duration, and is tagged with the TutorialIntro reason.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/CreateMarch")]
    public class CreateMarchTutorialInstruction : TutorialInstruction
    {
        [Header("Player Info")]
        public SerializableTilePosition PlayerBaseLocation;

        [Header("March Stats and Info")]
        public SerializableMarch March;

        public SerializableTilePosition              TargetLocation;
        public List<SerializableQuantity>            Army;

        /// <summary>
        /// Duration passed to the march and, when blocking, the number of seconds waited before
        /// End; 10 by default.
        /// </summary>
        public int             MarchDuration      = 10;
        [Header("Should this instruction block other instructions?")]
        public bool            BlockUntilMarchCompletes = true;
        
        public override void Begin()
        {
            // Every march this step creates has status ReturnInOwnTerritory.
            var march = March.GetMarch(MarchStatus.ReturnInOwnTerritory,
                                         Army,
                                         PlayerBaseLocation,
                                         TargetLocation,
                                         0,
                                         MarchDuration);
            
            EventsManager.SendEvent(new ServerAddMarchEvent().Set(march, MarchUpdateReason.TutorialIntro));

            // With blocking off, the step ends right after sending. With it on and the default of
            // 10, End runs about 10 seconds later, whatever happens to the march.
            if (BlockUntilMarchCompletes)
            {
                void EndInstruction() => End();
                Promise.Resolved().WaitForSeconds(MarchDuration).Then(EndInstruction);
            }
            else
            {
                End();
            }
        }
    }
}
