/*
 * A configurable asset that defines one group in the HUD task order. It pairs a task type with a
 * rule about whether a task should currently offer an action (free skip or alliance help), should
 * offer none, or may do either. HudTaskListWidget tests each unfinished task against its entries
 * in array order and sorts each group's matches.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.Hud.Widgets.HudTaskList
{
    /// <summary>
    /// Holds the data to order the tasks lists, for each task type set wether the expected action is no action, any action or irrelevant
    /// </summary>
    public class ScriptableTaskListOrderEntry : ScriptableObject
    {
        [SerializeField] private TaskTypeEnum _taskTypeEnum;

        [SerializeField]
        [Tooltip("Action that is expected on this task (free, help, speed up) to define its order")]
        [FormerlySerializedAs("ExpectedAction")]
        private ActionExpected _expectedAction;

        public TaskTypeEnum TypeEnum
        {
            get { return _taskTypeEnum; }
        }

        /// <summary>
        /// Example: with AnyAction, a matching-type task that is free to skip matches, while one
        /// with no available action only matches an entry set to NoAction.
        /// </summary>
        public bool DoesTypeMatch(ITask task)
        {
            TaskTypeEnum taskTypeEnum = TaskType.StringTypeToEnum(task.Type);

            if (_taskTypeEnum != taskTypeEnum)
            {
                return false;

            }

            if (_expectedAction == ActionExpected.DoesNotCare)
            {
                return true;
            }

            var allianceHelpTask = task as IAllianceHelpEligibleTask;
            var freeSkippableTask = task as IFreeSkippableTask;
            // The && binds tighter than the ||, so either a free skip or the ability to request
            // help counts as an action.
            var isActionRelevant = freeSkippableTask != null && freeSkippableTask.IsFreeToSkip ||
                                   allianceHelpTask != null && allianceHelpTask.CanRequestHelp;

            if (isActionRelevant)
            {
                return _expectedAction == ActionExpected.AnyAction;
            }

            return _expectedAction == ActionExpected.NoAction;

        }

        public enum ActionExpected
        {
            /// <summary>
            /// Zero, so a newly created asset matches every task of its type.
            /// </summary>
            DoesNotCare = 0,
            NoAction,
            AnyAction
        }
    }
}
