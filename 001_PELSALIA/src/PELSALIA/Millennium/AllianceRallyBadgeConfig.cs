/*
 * Badge asset whose value is AllianceSystem's alliance rally count, recomputed on Initialize and
 * on each configured event.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using UnityEngine;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [CreateAssetMenuAttribute(fileName = "AllianceRallyBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/AllianceRallyBadgeConfig")]
    public class AllianceRallyBadgeConfig : BadgeConfigBase
    {
        public override void CheckForChanges()
        {
            var marchCount = Systems.Get<AllianceSystem>().GetAllianceRallyCount();
            OnCheckForChanges(marchCount);
        }
    }
}
