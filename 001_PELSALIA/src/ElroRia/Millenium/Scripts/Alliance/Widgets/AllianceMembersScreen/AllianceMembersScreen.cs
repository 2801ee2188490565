/*
 * The concrete alliance members screen: base InitializeData requests the member fetch and spawns
 * the title bar and list, and this adds an information panel spawned in parallel with them.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Scripts.Alliance.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen
{
    public sealed class AllianceMembersScreen : BaseAllianceMembersScreen<AllianceMembersScreenParameters>
    {
        [SlotConstrain(typeof(PELSALIA.Millennium.InformationWidget))]
        [SerializeField]
        private PELSALIA.Millennium.InformationSlotContent Information;

        protected override IPromise InitializeData()
        {
            // Screen initialization waits for both the base spawns and the information panel.
            return Promise.All(base.InitializeData(), SpawnContentInLayout(Information, Information.Parameters));
        }

        protected override void OnMemberClicked(long memberId)
        {
        }
    }
}
