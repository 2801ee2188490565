/*
 * Shows one alliance member as a row on the leadership transfer screen. The current leader's own
 * row shows a label in place of the select button. Other rows show the button, enabled only when
 * the member is eligible to lead and captioned to match. Clicking opens a confirmation dialog, and
 * confirming sends a transfer event for that member and closes the active screen.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Alliance.Widgets.ConfirmationDialogs;
using ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.TransferLeadershipScreen
{
    internal class AllianceTransferLeadershipEntry : AllianceMembersEntryBase<AllianceMembersEntryParameters>
    {
        #region LayoutSlots

        [SerializeField]
        [SlotConstrain(constrainType: typeof(LabelWidget))]
        protected LabelSlotContent SelfLabel;

        #endregion

        /// <summary>
        /// Caption keys chosen by GetAffirmativeLocaKey: the select key for eligible members,
        /// otherwise the ineligible key.
        /// </summary>
        public LocalizationKey SelectButtonKey;
        public LocalizationKey IneligibleButtonKey;

        protected override void InitializeParameters()
        {
            AffirmativeButton.Parameters.Enabled = Model.EligibleToBeAllianceLeader;
        }

        protected override IPromise SpawnAffirmativeButton()
        {
            // A row is the leader's own when the alliance leader id equals the row's member id.
            bool itself = Systems.Get<AllianceSystem>().PlayerAlliance.AllianceLeader.Id == Model.MemberId;
            if (itself)
            {
                return SpawnContentInLayout(SelfLabel, SelfLabel.Parameters);
            }

            return base.SpawnAffirmativeButton();
        }

        /// <summary>
        /// On a data change, an existing button or label is shown or hidden, while a missing one is
        /// spawned only if the row needs it. The spawns start as soon as they are added. The
        /// returned promise resolves once base.OnDataChanged and then all of those spawns have
        /// finished.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            bool itself = Systems.Get<AllianceSystem>().PlayerAlliance.AllianceLeader.Id == Model.MemberId;

            List<IPromise> promises = new List<IPromise>();

            if (AffirmativeButton.contentInstance)
            {
                AffirmativeButton.As<DefaultButtonWidget>().Visible = !itself;
            }
            else
            {
                if (!itself)
                {
                    promises.Add(base.SpawnAffirmativeButton());
                }
            }

            if (SelfLabel.contentInstance != null)
            {
                SelfLabel.As<LabelWidget>().Visible = itself;
            }
            else
            {
                if (itself)
                {
                    promises.Add(SpawnContentInLayout(SelfLabel, SelfLabel.Parameters));
                }
            }

            return base.OnDataChanged()
                .Then(() => Promise.All(promises));
        }

        protected override Action GetAffirmitiveButtonAction()
        {
            return OnButtonClick;
        }

        protected override LocalizationKey GetAffirmativeLocaKey()
        {
            return Model.EligibleToBeAllianceLeader ? SelectButtonKey : IneligibleButtonKey;
        }

        private void OnButtonClick()
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            // Passes the member's name and the alliance's tag and name to the dialog, with
            // DialogAffirmative as the confirm callback.
            EventsManager.SendEvent(new OpenDialog().Set(allianceSystem.AllianceHelper.AllianceTransferLeadershipConfirmationDialog.AssetName, new AllianceKickPlayerDialogParameters("", Model.MemberName, "", DialogAffirmative)
                .SetLowerParameters(allianceSystem.PlayerAlliance.AllianceTag, allianceSystem.PlayerAlliance.AllianceName, Model.MemberName)));
        }

        private void DialogAffirmative()
        {
            // Requests the transfer with the alliance id and member id, then closes the active
            // screen.
            EventsManager.SendEvent(new TransferAllianceLeaderEvent().Set(Systems.Get<AllianceSystem>().AllianceId, Model.MemberId));
            EventsManager.SendEvent(new CloseActiveScreen());
        }
    }
}
