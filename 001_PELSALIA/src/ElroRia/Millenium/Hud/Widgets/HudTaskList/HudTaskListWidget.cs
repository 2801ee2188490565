/*
 * Shows the player's unfinished active tasks as a list of entries on the HUD, with a button that
 * switches between a collapsed view and a scrollable expanded view. On setup and on each refresh,
 * it asks the task system for all active tasks and drops the finished ones. It groups the rest by
 * the configured order entries and sorts each group, then cuts the list down to the collapsed
 * capacity when collapsed. Each remaining task becomes a TaskWidgetModel that uses the same entry
 * prefab. Task, buff and most game state events are resent as one RefreshHudTaskListEvent, whose
 * handler rebuilds the entries and then resizes the scroll area and updates the button. A
 * highlight request finds the matching entry, scrolls to it and forwards the highlight, expanding
 * the list first if the task was hidden.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium.Scripts.Hud.Events;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.Tasks.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Math = System.Math;
using Mask = UnityEngine.UI.Mask;

namespace ElroRia.Millenium.Hud.Widgets.HudTaskList
{
	/// <summary>
	/// tasks list widget
	/// </summary>
    public class HudTaskListWidget : Widget<WidgetParameters>
    {
		/// <summary>
		/// Field &quot;_sortedTaskTypes&quot;
		/// </summary>
        public const string TASK_LIST_FIELD_NAME = "_sortedTaskTypes";

        /// <summary>
        /// The single entry prefab: CreateTaskListPrefabs repeats it once for every task.
        /// </summary>
        [SerializeField] private Widget _hudTaskListEntryWidget;

        [Header("Expand or collapse button")]
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        [FormerlySerializedAs("_filterSpeedupTasksButton")]
        private ExpandingButtonSlotContent _expandOrCollapseButton;

        /// <summary>
        /// The unfilter icon is shown while collapsed and the filter icon while expanded.
        /// </summary>
        [SerializeField] private Sprite _filterButtonFilterIcon;
        [SerializeField] private Sprite _filterButtonUnfilterIcon;
        /// <summary>
        /// Formatted with the number of hidden tasks. The expanded key is used without arguments.
        /// </summary>
        [SerializeField] private LocalizationKey _collapsedLocKey;
        [SerializeField] private LocalizationKey _expandedLocKey;

        [Header("List properties")]
        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent TaskWidgetList;

        [Header("Entry properties")]
        [SerializeField] private float _entryHeight = 73;
        [SerializeField] private float _entrySpacing = 15f;
        [SerializeField] private SlotContentBehaviour _scrollZone;
        private ScrollRectMoonshots _scrollComponent;
        /// <summary>
        /// This is a float, but TrimToCapacity casts it to int. AdjustScrollHeight and the overflow
        /// checks use it as a float.
        /// </summary>
        [SerializeField] private float _maxVisibleEntriesWhenCollapsedCount = 2;
        /// <summary>
        /// With the defaults this gives a height of 73 * 6.7 + 15 * 6 = 579.1, which cuts the
        /// seventh entry partway. The same value is the scroll threshold in EnsureTaskIsVisible,
        /// and cast to 6 it is the mask threshold.
        /// </summary>
        [SerializeField] private float _expandedViewCount = 6.7f; //Quick and dirty, magic number from design
        /// <summary>
        /// The array order sets the group order. A task that matches no entry is never shown. A
        /// task that matches several entries is added once per matching entry.
        /// </summary>
        [SerializeField] private ScriptableTaskListOrderEntry[] _sortedTaskTypes;

        /// <summary>
        /// Holds the enum default until the first GameStateChangedEvent arrives.
        /// </summary>
        private PELSALIA.Millennium.GameStateEnum _activeGameState;
        /// <summary>
        /// Set on every rebuild. Together with the hidden count, it gives the number of unfinished
        /// tasks that matched any order entry.
        /// </summary>
        private int _tasksDisplayedCount;
        private int _tasksHiddenCount;

        private MillenniumTaskSystem _taskSystem;
        private ILocalizationSystem _localizationSystem;

        private MonoBehaviour _scrollZoneMaskImage;
        private MonoBehaviour _scrollZoneMask;

        /// <summary>
        /// These buffers are reused on every rebuild. The list FilterAndSortTasks returns may be
        /// _cachedSortedTasks itself, so it is only valid until the next rebuild.
        /// </summary>
        private readonly List<ITask> _cachedFilteredTasks = new List<ITask>();
        private readonly List<ITask> _cachedListPerType = new List<ITask>();
        private readonly List<ITask> _cachedSortedTasks = new List<ITask>();
        private readonly IComparer<ITask> _taskComparer = new TaskComparer();

        /// <summary>
        /// Fetched lazily on first use and then cached.
        /// </summary>
        private MillenniumTaskSystem TaskSystem
        {
            get
            {
                if (_taskSystem == null)
                {
                    _taskSystem = Systems.Get<MillenniumTaskSystem>();
                }

                return _taskSystem;
            }
        }

        private ILocalizationSystem LocalizationSystem
        {
            get { return _localizationSystem ?? (_localizationSystem = Systems.Get<ILocalizationSystem>()); }
        }

        /// <summary>
        /// The flag is stored on the task system, not on this widget.
        /// </summary>
        private bool IsCollapsed
        {
            get { return TaskSystem.IsCollapsed; }
        }

        /// <summary>
        /// Mask components must be looked up before FillListWithTasks, because
        /// DetermineMaskActivation toggles them. The entry parameters are filled before spawning so
        /// the list is created with them.
        /// </summary>
        protected override IPromise InitializeData()
        {
            Visible = false;

            var scrollZoneSlotId = _scrollZone.GetSlotContent().SlotId;
            _scrollZoneMaskImage = _layoutInstance.GetComponentInSlot<ImageMoonshots>(scrollZoneSlotId);
            _scrollZoneMask = _layoutInstance.GetComponentInSlot<Mask>(scrollZoneSlotId);

           
            _expandOrCollapseButton.Parameters.Action = OnMoreLessButtonPressed;

            FillListWithTasks();

            return Promise.All(
                SpawnContentInLayout(_expandOrCollapseButton, _expandOrCollapseButton.Parameters),
                SpawnContentInLayout(TaskWidgetList, TaskWidgetList.Parameters));
        }

		/// <summary>
		/// Add all events listeners for this instance of widget.
		/// </summary>
        protected override void AddListeners()
        {
            base.AddListeners();

            // Every task, buff and enabled game state event below ends up in
            // OnRefreshHudTaskListEvent.
            this.Listeners()
                .Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent)
                .Add<ActiveTaskCompletedEvent>(OnActiveTaskCompletedEvent)
                .Add<PlayerActiveBuffUpdatedEvent>(OnPlayerActiveBuffUpdatedEvent)
                .Add<ToggleMarchManagerButtonEvent>(OnToggleMarchManagerButtonEvent)
                .Add<GameStateChangedEvent>(OnChangeGameStateEvent)
                .Add<HighlightTaskActionEvent>(OnHighlightTaskActionEvent)
                .Add<RefreshHudTaskListEvent>(OnRefreshHudTaskListEvent);
        }

        /// <summary>
        /// Remove all events listeners for this instance of widget.
        /// </summary>
        protected override void RemoveListeners()
        {
            // Own listeners are removed before the base teardown runs.
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        /// <summary>
        /// Scans entries by task UniqueId; the entry widget index equals the parameter index. Only
        /// the first match is handled. If nothing matches, for example because the task was trimmed
        /// while collapsed, CheckOutOfBoundaryVisibility may expand the list and retry.
        /// </summary>
        private void OnHighlightTaskActionEvent(HighlightTaskActionEvent eventData)
        {
            var entriesParameters = TaskWidgetList.Parameters.EntriesParameters;

            if (entriesParameters == null)
            {
                return;
            }

            for (var taskIndex = 0; taskIndex < entriesParameters.Count; taskIndex++)
            {
                var entryParameters = entriesParameters[taskIndex];
                var taskModel = entryParameters as TaskWidgetModel;

                if (taskModel == null)
                {
                    continue;
                }

                if (!taskModel.ActiveTask.UniqueId.Equals(eventData.TaskToHighlight.UniqueId))
                {
                    continue;
                }

                var entryList = TaskWidgetList.contentInstance as EntryList;

                if (!entryList)
                {
                    continue;
                }

                var entryWidget = entryList.GetEntryWidget(taskIndex) as HudTaskListEntryWidget;

                if (!entryWidget)
                {
                    continue;
                }

                EnsureTaskIsVisible(taskIndex, entriesParameters.Count);

                var highlightTarget = entryWidget.GetActionWidget().transform;
                // Points the highlight at the entry's action widget and keeps the original hint
                // text.
                eventData.HighlightEvent.Set(highlightTarget, eventData.HighlightEvent.HintText);
                EventsManager.SendEvent(eventData.HighlightEvent);

                return;
            }

            CheckOutOfBoundaryVisibility(eventData);
        }

        /// <summary>
        /// Only scrolls when the index is past the expanded view count. With 6.7, index 6 returns
        /// and index 7 scrolls. The value is inverted because normalized position 1 is the top:
        /// index 15 of 20 gives 0.75, so 0.25 is forced.
        /// </summary>
        private void EnsureTaskIsVisible(int indexToEnsureVisibility, int totalActiveTasksCount)
        {
            var entryList = TaskWidgetList.contentInstance as EntryList;

            if (!entryList || indexToEnsureVisibility <= _expandedViewCount)
            {
                return;
            }

            var scrollNormalizedPosition = indexToEnsureVisibility / (float) totalActiveTasksCount;
            _scrollComponent.ForceScrollPosition(1 - scrollNormalizedPosition);
        }

        /// <summary>
        /// Expands only when collapsed and more tasks exist than the collapsed capacity, then runs
        /// the highlight again. The second pass cannot expand again, because the list is no longer
        /// collapsed, so the recursion stops there.
        /// </summary>
        private void CheckOutOfBoundaryVisibility(HighlightTaskActionEvent eventData)
        {
            if (_tasksDisplayedCount + _tasksHiddenCount <= _maxVisibleEntriesWhenCollapsedCount || !TaskSystem.IsCollapsed)
            {
                return;
            }

            OnMoreLessButtonPressed();
            OnHighlightTaskActionEvent(eventData);         
        }

        /// <summary>
        /// Toggles the shared flag, scrolls back to the top, then rebuilds entries and layout.
        /// </summary>
        private void OnMoreLessButtonPressed()
        {
            TaskSystem.IsCollapsed = !IsCollapsed;
            _scrollComponent.verticalNormalizedPosition = 1;
            RefreshWidgetDisplay();
        }

        /// <summary>
        /// Opening the march manager always leaves the list collapsed. The flag is set to false,
        /// and the toggle then sets it to true, which also triggers a rebuild.
        /// </summary>
        private void OnToggleMarchManagerButtonEvent(ToggleMarchManagerButtonEvent eventData)
        {
            if (eventData.IsOpen)
            {
                TaskSystem.IsCollapsed = false;
                OnMoreLessButtonPressed();
            }
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // Looked up here rather than in InitializeData because it lives in spawned layout
            // content; handlers that use it assume initialization has finished. The widget is
            // still hidden here, so inactive objects are searched too.
            _scrollComponent = _layoutInstance.gameObject.GetComponentInChildren<ScrollRectMoonshots>(true);
            // Applies visibility, button and layout from the counts computed in InitializeData.
            UpdateSubwidgetDisplays();
        }

        private void UpdateSubwidgetDisplays()
        {
            // The widget stays hidden while in the PROSPECTING state.
            Visible = _activeGameState != PELSALIA.Millennium.GameStateEnum.PROSPECTING;
            // With a collapsed capacity of 2, three or more matched tasks show the button, while
            // two or fewer hide it.
            var hasOverflowTasks = _tasksDisplayedCount + _tasksHiddenCount > _maxVisibleEntriesWhenCollapsedCount;
            var hasToDisplayButton = hasOverflowTasks; //to further increase complexity of this widget

            
            _expandOrCollapseButton.contentInstance.gameObject.SetActive(hasToDisplayButton);

            var scrollLayout = _scrollComponent.gameObject.GetComponent<LayoutElement>();
            // Resets both heights to -1, the LayoutElement value for unset, so only
            // AdjustScrollHeight's result applies.
            scrollLayout.minHeight = -1;
            scrollLayout.preferredHeight = -1;
            AdjustScrollHeight();

            string text;

            if (IsCollapsed)
            {
                _expandOrCollapseButton.Parameters.Icon = _filterButtonUnfilterIcon;
                text = LocalizationSystem.Text(_collapsedLocKey, _tasksHiddenCount);
            }
            else
            {
                _expandOrCollapseButton.Parameters.Icon = _filterButtonFilterIcon;
                text = LocalizationSystem.Text(_expandedLocKey);
            }

            // The icon is pushed through UpdateData before the label text is set.
            _expandOrCollapseButton.contentInstance.UpdateData(_expandOrCollapseButton.Parameters);
            _expandOrCollapseButton.As<ExpandingButton>().SetText(null, text);
        }

        /// <summary>
        /// Caps the scroll area at a target height and scrolls only when the content is taller.
        /// Expanded with 10 tasks, the content needs 73 * 10 + 15 * 9 = 865, which is more than
        /// 579.1, so 579.1 is used and scrolling turns on. With 4 tasks it needs 337, so the height
        /// stays unset. Collapsed, both heights are equal, so no cap is set.
        /// </summary>
        private void AdjustScrollHeight()
        {
            var scrollLayout = _scrollComponent.gameObject.GetComponent<LayoutElement>();

            var viewCountTarget = TaskSystem.IsCollapsed ? _maxVisibleEntriesWhenCollapsedCount : _expandedViewCount;
            // Gaps are counted from the rounded-up view count, so a count of 6.7 gives 6 gaps.
            var gapsCountTarget = Math.Max(0, Mathf.CeilToInt(viewCountTarget) - 1);

            var preferredScrollHeight = _entryHeight * viewCountTarget + _entrySpacing * gapsCountTarget;

            var viewCountReal = TaskSystem.IsCollapsed ? _maxVisibleEntriesWhenCollapsedCount : _tasksDisplayedCount;
            var gapsCountReal = Math.Max(0, Mathf.CeilToInt(viewCountReal) - 1);

            var minScrollHeight = _entryHeight * viewCountReal + _entrySpacing * gapsCountReal;

            if (minScrollHeight > preferredScrollHeight)
            {
                scrollLayout.preferredHeight = preferredScrollHeight;
            }
            else
            {
                scrollLayout.preferredHeight = -1;
            }

            // The cast to int means 579.1 becomes 579, which is not -1, so scrolling turns on.
            _scrollComponent.vertical = (int) scrollLayout.preferredHeight != -1;
        }

        private List<object> CreateTaskListParams()
        {
            // Listeners are told before the task list is rebuilt.
            EventsManager.SendEvent<BeforeRebuildingTasksEvent>(null);

            var tasksSystem = TaskSystem;
            var allActiveTasks = tasksSystem.GetAllActiveTasks();

            var filteredSortedTaskList = FilterAndSortTasks(allActiveTasks);

            // This is the count after trimming, so while collapsed it is at most the collapsed
            // capacity.
            _tasksDisplayedCount = filteredSortedTaskList.Count;
            var paramsList = new List<object>(_tasksDisplayedCount);

            for (var i = 0; i < _tasksDisplayedCount; i++)
            {
                var task = filteredSortedTaskList[i];
                var widgetModel = new TaskWidgetModel(task);
                paramsList.Add(widgetModel);
            }

            return paramsList;
        }

        /// <summary>
        /// The output follows the order-entry sequence first and the comparer second, within each
        /// group only.
        /// </summary>
        private IList<ITask> FilterAndSortTasks(IList<ITask> allActiveTasks)
        {
            var filteredTasks = FilterFinishedTasks(allActiveTasks);

            _cachedSortedTasks.Clear();

            for (var i = 0; i < _sortedTaskTypes.Length; i++)
            {
                _cachedListPerType.Clear();
                var taskType = _sortedTaskTypes[i];


                for (var j = 0; j < filteredTasks.Count; j++)
                {
                    var task = filteredTasks[j];

                    if (taskType.DoesTypeMatch(task))
                    {
                        _cachedListPerType.Add(task);
                    }
                }

                SortTasks(_cachedListPerType);
                _cachedSortedTasks.AddRange(_cachedListPerType);
            }

            return TrimToCapacity(_cachedSortedTasks);
        }

        private void SortTasks(List<ITask> tasksOfType)
        {
            tasksOfType.Sort(_taskComparer);
        }

        /// <summary>
        /// Also stores how many tasks were cut. Collapsed with a capacity of 2 and 5 tasks, it sets
        /// hidden to 3 and returns a copy of the first 2. Otherwise hidden is 0 and the cached list
        /// itself is returned.
        /// </summary>
        private IList<ITask> TrimToCapacity(List<ITask> taskList)
        {
            var maxVisibleEntries = (int)_maxVisibleEntriesWhenCollapsedCount;

            if (IsCollapsed && taskList.Count > maxVisibleEntries)
            {
                _tasksHiddenCount = taskList.Count - maxVisibleEntries;
                return taskList.GetRange(0, maxVisibleEntries);
            }

            _tasksHiddenCount = 0;

            return taskList;
        }

        private IList<ITask> FilterFinishedTasks(IList<ITask> allActiveTasks)
        {
            var totalActiveTasksCount = allActiveTasks.Count;
            _cachedFilteredTasks.Clear();

            for (var i = 0; i < totalActiveTasksCount; i++)
            {
                var activeTask = allActiveTasks[i];
                var shouldBeDisplayed = !activeTask.IsFinished;

                if (!shouldBeDisplayed)
                {
                    continue;
                }

                _cachedFilteredTasks.Add(activeTask);
            }

            return _cachedFilteredTasks;
        }

        /// <summary>
        /// Rebuilds the parameters, then pushes them into the already spawned list instance.
        /// </summary>
        private void UpdateListEntires()
        {
            FillListWithTasks();

            TaskWidgetList.As<EntryList>().UpdateData(TaskWidgetList.Parameters);
        }

        private void FillListWithTasks()
        {
            TaskWidgetList.Parameters.EntriesParameters = CreateTaskListParams();
            TaskWidgetList.Parameters.EntryPrefabs = CreateTaskListPrefabs(TaskWidgetList.Parameters.EntriesParameters);

            DetermineMaskActivation();
        }

        /// <summary>
        /// The mask is enabled only from 7 entries upward, because (int)6.7 is 6.
        /// </summary>
        private void DetermineMaskActivation()
        {
            var entryPrefabs = TaskWidgetList.Parameters.EntryPrefabs;
            var isListScrollable = entryPrefabs != null && entryPrefabs.Count > (int)_expandedViewCount;
            _scrollZoneMask.enabled = isListScrollable;
            _scrollZoneMaskImage.enabled = isListScrollable;
        }

        private void OnRefreshHudTaskListEvent(RefreshHudTaskListEvent eventData)
        {
            RefreshWidgetDisplay();
        }

        /// <summary>
        /// Resends the event rather than refreshing directly, so every refresh goes through
        /// OnRefreshHudTaskListEvent.
        /// </summary>
        private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData)
        {
            EventsManager.SendEvent<RefreshHudTaskListEvent>(null);
        }

        private void OnActiveTaskCompletedEvent(ActiveTaskCompletedEvent eventData)
        {
            EventsManager.SendEvent<RefreshHudTaskListEvent>(null);
        }

        private void OnPlayerActiveBuffUpdatedEvent(PlayerActiveBuffUpdatedEvent eventData)
        {
            EventsManager.SendEvent<RefreshHudTaskListEvent>(null);
        }

        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            // Stored so that later UpdateSubwidgetDisplays calls keep the widget hidden while
            // prospecting.
            _activeGameState = eventData.ActiveGameState;

            if (eventData.ActiveGameState == PELSALIA.Millennium.GameStateEnum.PROSPECTING)
            {
                Visible = false;
            }
            else
            {
                EventsManager.SendEvent<RefreshHudTaskListEvent>(null);
            }
        }

        private void RefreshWidgetDisplay()
        {
            UpdateListEntires();
            UpdateSubwidgetDisplays();
        }

        /// <summary>
        /// Returns one prefab reference for each parameter, so the entry list has matching counts.
        /// </summary>
        private List<Widget> CreateTaskListPrefabs(IList<object> taskListParams)
        {
            var tasksCount = taskListParams.Count;

            var widgetsList = new List<Widget>(tasksCount);
            for (var i = 0; i < tasksCount; i++)
            {
                widgetsList.Add(_hudTaskListEntryWidget);
            }

            return widgetsList;
        }

        /// <summary>
        /// Null tasks sort after non-null ones. Otherwise the order comes from ITask.CompareTo.
        /// </summary>
        private class TaskComparer : IComparer<ITask>
        {
            const int IS_FIRST_LOWER = -1;
            const int ARE_EQUAL = 0;
            const int IS_FIRST_HIGHER = 1;

            public int Compare(ITask x, ITask y)
            {
                if (ReferenceEquals(x, y))
                {
                    return ARE_EQUAL;
                }

                if (x == null)
                {
                    return IS_FIRST_HIGHER;
                }

                if (y == null)
                {
                    return IS_FIRST_LOWER;
                }

                return x.CompareTo(y);
            }
        }
    }
}
