/*
 * Shows whether the player's alliance has open recruitment as a checkbox with an explanatory line
 * of text. Checkbox changes become a request event, and alliance updates keep both widgets in
 * step. InitializeData reads the player alliance once, caches the open state in _currentState and
 * spawns the slots. The checkbox callback sends SetAllianceOpenRecruitmentOptionEvent.
 * AllianceUpdatedEvent later pushes any changed state back into the checkbox and the text.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Shared;
using MoonshotsShared.UI.Widgets.CheckBox;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.OpenRecruitementScreen
{
    public class OpenRecruitementScreen : ScreenWidget<ScreenParameters>
    {
        #region Serialized Fields

        [SerializeField] [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent ScreenBackground;

        [SerializeField] [SlotConstrain(typeof(ScreenTitleBar))]
        protected StringSlotContent TitleBar;

        [SerializeField] [SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent SectionTitle;

        [SerializeField] [SlotConstrain(typeof(CheckBoxWidget))]
        protected CheckBoxSlotContent CheckBox;

        [SerializeField] [SlotConstrain(typeof(InformationWidget))]
        protected InformationSlotContent Information;

        /// <summary>
        /// Text shown when recruitment counts as open; it is chosen whenever the state is true,
        /// both at setup and in UpdateInformationText.
        /// </summary>
        [SerializeField] private LocalizationKey _isOpenRecruitmentLocKey;
        [SerializeField] private LocalizationKey _isNotOpenRecruitmentLocKey;

        #endregion

        #region Private Fields
        
        /// <summary>
        /// Last open state shown on screen, so OnAllianceUpdated can ignore updates that leave it
        /// unchanged.
        /// </summary>
        private bool _currentState;
        private AllianceSystem _allianceSystem;

        #endregion

        #region Widget Setup
        
        protected override IPromise InitializeData()
        {
            _allianceSystem = Systems.Get<AllianceSystem>();
            
            // An AllianceOpenRecruitment value of 0 counts as open and any other value as closed;
            // the same result seeds both the checkbox and _currentState.
            CheckBox.Parameters.InitialState = _currentState = _allianceSystem.PlayerAlliance.AllianceOpenRecruitment == 0;
            CheckBox.Parameters.OnStateChanged = OnStateChanged;

            Information.Parameters.LabelParameters.LocalizedText = 
                _allianceSystem.PlayerAlliance.AllianceOpenRecruitment == 0 ? _isOpenRecruitmentLocKey.Text() : _isNotOpenRecruitmentLocKey.Text();
            
            
            // Promise.Sequence spawns the slots one after another, in this order, rather than all
            // at once.
            return Promise.Sequence(
                () => SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                () => SpawnContentInLayout(SectionTitle, SectionTitle.Parameters),
                () => SpawnContentInLayout(Information, Information.Parameters),
                () => SpawnContentInLayout(ScreenBackground, ScreenBackground.Parameters),
                () => SpawnContentInLayout(CheckBox, CheckBox.Parameters));
        }

        private void UpdateInformationText(bool state)
        {
            var loca = state ? _isOpenRecruitmentLocKey.Text() : _isNotOpenRecruitmentLocKey.Text();
            // Goes through the spawned widget, so this must only run after InitializeData's spawns
            // have completed.
            Information.As<InformationWidget>().SetLocalizedText(loca);
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners().Add<AllianceUpdatedEvent>(OnAllianceUpdated);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            // Clears every listener registered through this.Listeners(), including the
            // AllianceUpdatedEvent handler added above.
            this.Listeners().RemoveAll();
        }

        private void OnAllianceUpdated(AllianceUpdatedEvent allianceUpdatedEvent)
        {
            var currentState = _allianceSystem.PlayerAlliance.AllianceOpenRecruitment == 0;
            // Only acts on a real change: a cached true with the value still 0 does nothing, while
            // a non-zero value unchecks the box, switches the text and stores false.
            if (_currentState != currentState)
            {
                CheckBox.As<CheckBoxWidget>().SetState(_allianceSystem.PlayerAlliance.AllianceOpenRecruitment == 0);
                UpdateInformationText(currentState);
                _currentState = currentState;
            }
        }
        
        #endregion
        
        #region Private Methods
        
        private void OnStateChanged(bool state)
        {
            // Only sends the request; _currentState and the text are not touched here, and they
            // change only if a later AllianceUpdatedEvent reports a new value.
            EventsManager
                .SendEvent<SetAllianceOpenRecruitmentOptionEvent>(
                    new SetAllianceOpenRecruitmentOptionEvent().Set(
                        _allianceSystem.AllianceId, state ? Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption.Open :
                                            Com.Elroria.Millennium.Protobuf.Alliance.OpenRecruitmentOption.Closed));
        }
        
        #endregion
        
    }

}
