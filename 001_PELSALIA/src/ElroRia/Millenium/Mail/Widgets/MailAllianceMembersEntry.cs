/*
 * Adapts the shared alliance member row for the mail recipient picker. Its affirmative button,
 * labeled by a serialized key, passes the row's member id to the model's click callback. When the
 * member id equals the player's own alliance id, the row shows the alliance symbol and opens the
 * public alliance screen instead.
 */
using System;
using ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Widgets
{
    public class MailAllianceMembersEntry : AllianceMembersEntryBase<AllianceMembersEntryParameters>
    {
        [UnityEngine.SerializeField]
        LocalizationKey _selectKey;

        protected override Action GetAffirmitiveButtonAction()
        {
            return () => { Model.OnMemberClicked(Model.MemberId); };
        }

        protected override LocalizationKey GetAffirmativeLocaKey()
        {
            return _selectKey;
        }

        protected override string GetPortraitIcon()
        {
            // MailAllianceMembersScreen adds a whole-alliance row whose member id is the alliance
            // id, and this comparison picks out that row.
            if (Model.MemberId == AllianceSystem.AllianceId)
            {
                return AllianceSystem.GetSymbolSpriteById(AllianceSystem.PlayerAlliance.AllianceSymbolWodId);
            }
            return base.GetPortraitIcon();
        }

        protected override void OnIconClicked()
        {
            if (Model.MemberId == AllianceSystem.AllianceId)
            {
                AllianceSystem.AllianceHelper.OpenPublicAllianceScreen(AllianceSystem.AllianceId);
            }
            else
            {
                base.OnIconClicked();
            }
        }
    }
}
