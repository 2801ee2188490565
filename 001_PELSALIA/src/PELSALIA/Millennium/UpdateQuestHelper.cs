/*
 * Raises SendQueryQuestEvent in response to task and march updates, keeping the unique ids of
 * active tasks it has seen for each task type. A newly seen active task id triggers a query if its
 * type is in TaskTypeWhichHasStartQuests. An update with no task for a tracked type, or the
 * completion of a tracked id, triggers one unless the type is in
 * TaskTypesDontSendQuestQueryOnCompleted. Each deleted march sends a query. Listeners are added in
 * Awake and all removed in OnDestroy.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium{
    public class UpdateQuestHelper : MoonshotsMonoBehaviour{
        [SerializeField] public List<string> TaskTypeWhichHasStartQuests;

        [SerializeField] public List<string> TaskTypesDontSendQuestQueryOnCompleted;

        private readonly Dictionary<string, List<long>> _activeTasksQuestStarted = new Dictionary<string, List<long>>();
        /// <summary>
        /// Records whether the latest ActiveTaskUpdatedEvent, of any type, carried no task; the
        /// completion handler reads it.
        /// </summary>
        private          bool                           _isActiveTaskUpdateNull;

        private void Awake(){
            AddListeners();
        }

        private void OnDestroy() {
            RemoveListeners();
        }

        public void AddListeners() {
            this.Listeners()
               .Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent)
               .Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent)
               .Add<ActiveTaskCompletedEvent>(OnActiveTaskCompletedEvent);
        }

        public void RemoveListeners() {
            this.Listeners().RemoveAll();
        }
        

        private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData){
            _isActiveTaskUpdateNull         = eventData.ActiveTask == null;
            bool activeTaskHasId            = eventData.ActiveTask != null;
            bool uniqueIdTypeContainsActive = _activeTasksQuestStarted.ContainsKey(eventData.TaskType);

            // FindIndex gives -1 when the id is not tracked.
            int    index          = activeTaskHasId ? FindIndex(eventData.TaskType, eventData.ActiveTask.UniqueIdPerType) : -1;
            bool   uniqueTypeIsNewAndHasID = activeTaskHasId && !uniqueIdTypeContainsActive;
            // The type is already tracked but this id is new.
            bool   isUpdateFromExisting    = activeTaskHasId && uniqueIdTypeContainsActive && index < 0;
            bool   isAdd                   = uniqueTypeIsNewAndHasID || isUpdateFromExisting;
            // No task arrives for a tracked type; ids are not removed here, only on completion.
            bool   isRemove                = !activeTaskHasId && uniqueIdTypeContainsActive;
            bool   isHasStartQuest          = HasStartQuests(eventData.TaskType);

            // Example: a first update of type "A" with id 5 creates the list, adds 5 and queries
            // if "A" has start quests. Id 5 again matches index 0, so nothing is sent. A later
            // update for "A" with no task queries unless "A" is excluded.
            if (uniqueTypeIsNewAndHasID) {
                _activeTasksQuestStarted[eventData.TaskType] = new List<long>();
            }

            if (isAdd) {
                // Because adding requires index < 0 for a tracked type, an id is never stored
                // twice.
                _activeTasksQuestStarted[eventData.TaskType].Add(eventData.ActiveTask.UniqueIdPerType);

                if (isHasStartQuest) {
                    EventsManager.SendEvent<SendQueryQuestEvent>();
                }
            }
            else if (isRemove) {
                if (ShouldSendQueryOnCompleted(eventData.TaskType)) {
                    EventsManager.SendEvent<SendQueryQuestEvent>();
                }
            }
        }

        private void OnActiveTaskCompletedEvent(ActiveTaskCompletedEvent eventData){
            // Completions of untracked ids, or of types never seen, are ignored.
            int index = FindIndex(eventData.TaskType, eventData.TaskId);
            if (index < 0){
                return;
            }

            // The early return already guarantees index >= 0; the type key remains even when its
            // list becomes empty.
            if (_activeTasksQuestStarted.ContainsKey(eventData.TaskType) && _activeTasksQuestStarted[eventData.TaskType].Count > 0 && index >= 0){
                _activeTasksQuestStarted[eventData.TaskType].RemoveAt(index);
            }

            // Sends only when the latest active task update carried a task.
            if (!_isActiveTaskUpdateNull){
                if (ShouldSendQueryOnCompleted(eventData.TaskType)){
                    EventsManager.SendEvent<SendQueryQuestEvent>();
                }
            }
        }

        private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData){
            // Each deleted march sends its own query, so two deletions in one event send two.
            for (int i = 0; i < eventData.UpdatedMarches.Count; i++){
                Com.Elroria.Millennium.Protobuf.Marches.UpdatedMarch updatedMarch = eventData.UpdatedMarches[i];
                if (updatedMarch.Reason == Com.Elroria.Millennium.Protobuf.Marches.MarchUpdateReason.Deleted)
                {
                    EventsManager.SendEvent<SendQueryQuestEvent>();
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the configured list.
        /// </summary>
        private bool HasStartQuests(string taskType){
            for (int i = 0; i < TaskTypeWhichHasStartQuests.Count; i++){
                if (taskType == TaskTypeWhichHasStartQuests[i]){
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true unless the type is listed as excluded.
        /// </summary>
        private bool ShouldSendQueryOnCompleted(string taskType){
            for (int i = 0; i < TaskTypesDontSendQuestQueryOnCompleted.Count; i++){
                if (taskType == TaskTypesDontSendQuestQueryOnCompleted[i]){
                    return false;
                }
            }

            return true;
        }

        private int FindIndex(string taskType, long id){
            if (_activeTasksQuestStarted.TryGetValue(taskType, out List<long> lis)){
                for (int i = 0; i < lis.Count; i++){
                    if (lis[i] == id){
                        return i;
                    }
                }
            }

            return -1;
        }
    }
}
