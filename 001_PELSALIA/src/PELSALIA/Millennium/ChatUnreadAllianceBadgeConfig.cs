/*
 * Badge asset whose CheckForChanges body is empty, so triggers and Initialize send no value to its
 * callback.
 */
using UnityEngine;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "ChatUnreadAllianceBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/ChatUnreadAllianceBadgeConfig")]
    public class ChatUnreadAllianceBadgeConfig : BadgeConfigBase
    {
        public override void CheckForChanges()
        {
        }
    }
}
