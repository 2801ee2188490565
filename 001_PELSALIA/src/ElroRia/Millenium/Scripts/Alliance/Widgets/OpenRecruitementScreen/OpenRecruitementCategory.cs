/*
 * Shows a checkbox that mirrors whether the player's alliance has open recruitment set to On.
 * Toggling the box sends a SetAllianceOpenRecruitmentOptionEvent with the alliance id and the
 * matching option. While listeners are active, each AllianceUpdatedEvent sets the box again from
 * the alliance data, so the display follows what the alliance system holds.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Alliance.Widgets.CreateAlliance;
using ElroRia.Moonshots.Shared;
using MoonshotsShared.UI.Widgets.CheckBox;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.OpenRecruitementScreen
{
    public class OpenRecruitementCategory : Widget<CreateAllianceEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;
        [SerializeField, SlotConstrain(typeof(CheckBoxWidget))]
        protected CheckBoxSlotContent CheckBox;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Description;

        protected override IPromise InitializeData()
        {
            // Any option other than On, not only Off, starts the box unchecked.
            CheckBox.Parameters.InitialState = Systems.Get<AllianceSystem>().PlayerAlliance.AllianceOpenRecruitment == Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption.On;
            CheckBox.Parameters.OnStateChanged += OnStateChanged;
            return Promise.All(SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(CheckBox, CheckBox.Parameters),
                SpawnContentInLayout(Description, Description.Parameters));
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<AllianceUpdatedEvent>(OnAllianceUpdated);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.Listeners().RemoveAll();
        }

        private void OnAllianceUpdated(AllianceUpdatedEvent allianceUpdatedEvent)
        {
            // Reads the stored alliance rather than the event payload, so the box matches the
            // current option after any alliance update.
            CheckBox.As<global::MoonshotsShared.UI.Widgets.CheckBox.CheckBoxWidget>().SetState(Systems.Get<AllianceSystem>().PlayerAlliance.AllianceOpenRecruitment == Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption.On);
        }

        private void OnStateChanged(bool state)
        {
            // true maps to On, and false maps to Off.
            EventsManager.SendEvent(new SetAllianceOpenRecruitmentOptionEvent().Set(Systems.Get<AllianceSystem>().AllianceId, state ? Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption.On : Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption.Off));
        }
    }
}
