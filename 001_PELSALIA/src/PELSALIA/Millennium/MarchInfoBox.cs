/*
 * Info box for one march that fills its bookmark, icon, progress bar, info dialog, action buttons,
 * titles and texts from the march system helpers, plus a boost widget while the march has movement
 * data. InitializeData sets these parameters before the base initialization, and OnInitialized
 * pushes them into the components. Later MarchesUpdatedEvent notifications refresh the model and
 * components unless a pause event has set Paused.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Consumables.Widgets.Dialogs;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchInfoBox : InfoBoxWidget
    {
        #region - Inspector Serialized -

        [SerializeField] protected LocalizationKey TimeRemainingKey;

        [SerializeField] [SlotConstrain(typeof(MarchBoost))]
        protected SlotContent Boost;

        #endregion - Inspector Serialized -

        private MarchSystem _marchSystem;
        /// <summary>
        /// Set by PauseMarchesUpdateEvent; while true, march updates are ignored.
        /// </summary>
        protected bool      Paused;

        protected override void Awake()
        {
            base.Awake();
            _marchSystem = Systems.Get<MarchSystem>();
        }

        protected override IPromise InitializeData()
        {
            // Bookmarking is disabled while the march is going to its destination; the coordinates
            // are the march's current position from the march system.
            Bookmark.Parameters.Enabled = Model.March.Status != MarchStatus.GoingToDestination;
            Bookmark.Parameters.Coordinates = _marchSystem.GetMarchPosition(Model.March);
            UpdateIconParameters();
            UpdateProgressBarParameters();
            UpdateInfoDialog();
            return base.InitializeData();
        }

        protected virtual void UpdateInfoDialog()
        {
            var data = _marchSystem.MarchInfoBoxHelper.GetInfoDialogData(Model);
            InformationButton.Parameters.DialogTitle = data.Title;
            InformationButton.Parameters.DialogDescription = data.Message;
        }

        protected override void UpdateButtonParameters()
        {
            ActionBar.Parameters.Buttons = _marchSystem.MarchInfoBoxHelper.GetButtonParameters(Model.March);
        }

        protected override LabelParameters GetTitleParameters(InfoBoxGroup infoBoxGroup)
        {
            switch (infoBoxGroup)
            {
                case InfoBoxGroup.TimeRemaining:
                    // Only the time-remaining group gets a custom title: a clone of the default
                    // title label, with its LocId taken from the march's progress status.
                    var parameters = Prefabs.DefaultLabelTitle.Clone();
                    parameters.LocId = _marchSystem.MarchLocalizationHelper.GetMarchProgressStatus(Model.March);
                    return parameters;

                default:
                    return base.GetTitleParameters(infoBoxGroup);
            }
        }

        protected override LabelParameters GetTextParameters(InfoBoxGroup infoBoxGroup)
        {
            return _marchSystem.MarchInfoBoxHelper.GetTextParameters(infoBoxGroup, Model.March);
        }

        protected virtual void UpdateProgressBarParameters()
        {
            Progress.Parameters.Set(_marchSystem.MarchInfoBoxHelper.GetProgressBarData(Model));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            UpdateComponentsData();
        }

        /// <summary>
        /// Runs on initialization and after each accepted march update; the buttons are rebuilt and
        /// pushed to the multiline action bar, and the title is refreshed last.
        /// </summary>
        private void UpdateComponentsData()
        {
            UpdateTexts();
            UpdateBoost();
            ActionBar.Parameters.Buttons = _marchSystem.MarchInfoBoxHelper.GetButtonParameters(Model.March);
            ActionBar.As<MultilineActionBar>().UpdateData(ActionBar.Parameters);

            var timeMultiTextProgressBar = Progress.As<TimeMultiTextProgressBar>();
            if (timeMultiTextProgressBar != null)
            {
                // The time progress bar shows only for GoingToDestination, Gathering and
                // ReturningToOrigin; other statuses such as ArrivedInArea hide it.
                timeMultiTextProgressBar.Visible =
                    Model.March.Status == MarchStatus.GoingToDestination ||
                    Model.March.Status == MarchStatus.Gathering ||
                    Model.March.Status == MarchStatus.ReturningToOrigin;

                timeMultiTextProgressBar.UpdateData(Progress.Parameters);
            }
            
            UpdateTitle();
        }

        protected virtual void UpdateBoost()
        {
            // No boost widget is made without movement data; the first call spawns one into the
            // layout and later calls update the existing one.
            if (Model.March != null && Model.March.MovementData != null)
            {
                var parameters = new MarchBoostParameters().Set(Model.March.MarchData.Id, 0);
                var marchBoost = Boost.As<MarchBoost>();
                if (marchBoost == null)
                {
                    SpawnContentInLayout(Boost, parameters);
                }
                else
                {
                    marchBoost.UpdateData(parameters);
                }
            }
        }

        protected override void AddListeners()
        {
            // These listeners are added before the base ones, and RemoveListeners removes all
            // listeners on this object before calling the base.
            this.Listeners()
                .Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent)
                .Add<PauseMarchesUpdateEvent>(OnPauseMarchesUpdateEvent);
            
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
        {
            if (!Paused)
            {
                var id = Model.March.MarchData.Id;
                var march = _marchSystem.GetMarch(id);
                // A march that has disappeared or changed status is ignored, so the box keeps its
                // last data; otherwise the model takes the new march and its current position.
                if (march != null && march.Status == Model.March.Status)
                {
                    Model.Set(march, _marchSystem.GetMarchPosition(id));
                    UpdateProgressBarParameters();
                    UpdateComponentsData();
                }
            }
        }

        private void OnPauseMarchesUpdateEvent(PauseMarchesUpdateEvent eventData)
        {
            Paused = eventData.Pause;
        }
    }
}
