/*
 * Questbook entry for mission quests that shows how many missions are ready and, while a task
 * exists, a progress bar for the task of its type that expires first. InitializeData derives the
 * mission and task types from the model, in that order, and may spawn the bar. OnInitialized and
 * every MissionsUpdatedEvent call AddUpdate, which hooks UpdateProgressBar into the task system
 * via AddTaskWidgetUpdate. RemoveUpdate unhooks it and hides the bar, either when the task
 * finishes or disappears, or when listeners are removed.
 */
using UnityEngine;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.Widgets;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.UI.Widgets.ProgressBars;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Missions;

namespace PELSALIA.Millennium
{
    public class QuestbookMissionEntry : QuestbookEntry, IHasText
    {
        [SerializeField]
        [SlotConstrain(typeof(TaskProgressBar))]
        protected SlotContent Progressbar;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent ProgressbarBorder;

        private MissionType _missionType;
        /// <summary>
        /// Set when AddUpdate starts a spawn and cleared by RemoveUpdate; it stops a second
        /// registration while one is active.
        /// </summary>
        private bool _hasUpdateStarted;
        private string _missionTaskType;
        private MillenniumTaskSystem _taskSystem;
        private ITask _missionTask;

        protected override IPromise InitializeData()
        {
            _taskSystem = Systems.Get<MillenniumTaskSystem>();
            _missionType = Systems.Get<QuestsSystem>().QuestMissionsHandler.ConvertToMissionType(Model.QuestType);
            _missionTaskType = _taskSystem.ConvertMissionTypeToTaskType(_missionType);

            return Promise.All(base.InitializeData(), SpawnProgressBar());
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            AddUpdate(_missionType);
        }

        protected override void SetAmount()
        {
            var questsSystem = Systems.Get<QuestsSystem>();
            // The ready count for this entry's mission type is combined with the model's entry
            // amount into localized text.
            var availableQuestsCount = questsSystem.QuestMissionsHandler.GetReadyMissionsCount(_missionType);

            var availableAmountText = questsSystem.GetLocalizedAmountText(availableQuestsCount, Model.EntryAmount);
            AvailableAmount.As<LabelWidget>().SetTextRaw(availableAmountText);
        }

        protected override void OnButtonClicked()
        {
            // Alliance missions first check membership. Members query alliance missions and open
            // the target screen, and non-members get the alliance incentive dialog instead. Every
            // other quest type queries daily missions.
            if (Model.QuestType == QuestType.AllianceMissions)
            {
                var isPlayerInAlliance = Systems.Get<AllianceSystem>().IsPlayerInAlliance();
                if (isPlayerInAlliance)
                {
                    EventsManager.SendEvent(new MissionsQueryEvent().Set(MissionType.Alliance));
                    EventsManager.SendEvent(OpenScreen.Set(Model.ScreenToOpen.AssetName));
                }
                else
                {
                    EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToAllianceIncentivizedDialog));
                }
            }
            else
            {
                EventsManager.SendEvent(new MissionsQueryEvent().Set(MissionType.DailyMission));
                EventsManager.SendEvent(OpenScreen.Set(Model.ScreenToOpen.AssetName));
            }
        }

        private IPromise SpawnProgressBar()
        {
            // Refreshes _missionTask as a side effect; without a task nothing is spawned or shown,
            // and a resolved promise is returned.
            _missionTask = _taskSystem.GetClosestTaskToExpireByType(_missionTaskType);

            if (_missionTask != null)
            {
                // On the first call the border and then the bar are spawned in sequence; later
                // calls only re-show the widgets that RemoveUpdate hid.
                if (Progressbar.contentInstance == null)
                {
                    return Promise.Sequence(
                        () => SpawnContentInLayout(ProgressbarBorder, ProgressbarBorder.Parameters),
                        () => SpawnContentInLayout(Progressbar, GetTaskProgressBarParameters(_missionTask)));
                }

                Progressbar.As<TaskProgressBar>().Visible = true;
                ProgressbarBorder.As<ImageWidget>().Visible = true;
            }


            return Promise.Resolved();
        }

        private void OnMissionsUpdatedEvent(MissionsUpdatedEvent eventData)
        {
            // AddUpdate ignores events for other mission types, but the amount label is refreshed
            // for every event.
            AddUpdate(eventData.MissionType);

            _missionTask = _taskSystem.GetClosestTaskToExpireByType(_missionTaskType);

            SetAmount();
        }

        private void UpdateProgressBar()
        {
            // When there is no task, the bar receives null parameters; updating then stops when
            // the task is missing or finished.
            Progressbar.As<TaskProgressBar>().UpdateData(GetTaskProgressBarParameters(_missionTask));

            if ((_missionTask != null && _missionTask.IsFinished) || _missionTask == null)
            {
                RemoveUpdate();
            }
        }

        private TaskProgressBarParameters GetTaskProgressBarParameters(ITask missionTask)
        {
            // A null task gives null parameters; the secondary progress bar is always switched
            // off.
            return missionTask != null
                                   ? new TaskProgressBarParameters
                                   {
                                       TaskModel = missionTask,
                                       PrimaryDescription = missionTask.PrimaryLabelText,
                                       SecondaryDescription = missionTask.SecondaryLabelText,
                                       ShowSecondaryProgressBar = false
                                   }
                                   : null;
        }

        private void RemoveUpdate()
        {
            // Disables the slot and, if the bar was ever spawned, hides the bar and border. It
            // then clears the flag and unhooks the per-update callback.
            ModularLayoutPrefab.DisableSlot(Progressbar);
            if (Progressbar.contentInstance != null)
            {
                Progressbar.As<TaskProgressBar>().Visible = false;
                ProgressbarBorder.As<ImageWidget>().Visible = false;
            }

            _hasUpdateStarted = false;
            _taskSystem.RemoveTaskWidgetUpdate(UpdateProgressBar);
        }

        private void AddUpdate(MissionType updatedType)
        {
            _missionTask = _taskSystem.GetClosestTaskToExpireByType(_missionTaskType);

            // Only this entry's type or Unknown counts, and it proceeds only if nothing is running
            // and a task exists.
            if (updatedType == _missionType || updatedType == MissionType.Unknown)
            {
                if (!_hasUpdateStarted && _missionTask != null)
                {
                    _hasUpdateStarted = true;
                    // Registration waits for the spawn; if RemoveUpdate ran in between, the
                    // cleared flag skips registering.
                    SpawnProgressBar().Then(() =>
                    {
                        if (_hasUpdateStarted)
                        {
                            _taskSystem.AddTaskWidgetUpdate(UpdateProgressBar);
                        }
                    });
                }
            }
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners().Add<MissionsUpdatedEvent>(OnMissionsUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            // Removing listeners also stops the progress updates.
            RemoveUpdate();
        }

        public LocalizationKey LocalizationKey => Model.QuestTypeName;
    }
}
