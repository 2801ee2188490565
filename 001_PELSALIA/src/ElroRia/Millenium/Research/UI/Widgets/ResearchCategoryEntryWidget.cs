/*
 * Defines the entry widget for a research category and its parameters, which add a tree type. An
 * entry counts as in progress when a running task belongs to its tree. It re-checks this when a
 * research task changes.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.UI.Widgets.Entries;
using ElroRia.Millenium.UnlockTree.Data;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Research.UI.Widgets
{
    public class ResearchCategoryEntryParameters : ProgressCategoryEntryParameters
    {
        public UnlockTreeStructureType TreeType;
    }

    /// <summary>
    /// Widget handling a single entry for the research tab
    /// </summary>
    public class ResearchCategoryEntryWidget : ProgressCategoryEntryWidget<ResearchCategoryEntryParameters>
    {
        /// <summary>
        /// A null list gives false. Otherwise the loop stops at the first task whose WodItemId the
        /// tree description contains, as a level id or a characteristic id.
        /// </summary>
        protected override bool IsInProgress(IList<ITask> activeTasks)
        {
            bool res = false;
            if(activeTasks != null)
            {
                var resSys = Systems.Get<ResearchSystem>();
                ResearchTreeDescription treeDesc = resSys.GetTreeDescription(Model.TreeType);
                for(int i = 0; i < activeTasks.Count && !res; ++i)
                {
                    ITask task = activeTasks[i];
                    res = treeDesc.IsLevelOrCharacteristicWodIdContained(task.WodItemId);
                }
            }
            return res;
        }

        /// <summary>
        /// Only research task changes trigger UpdateInProgress.
        /// </summary>
        private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData)
        {
            if ("RESEARCH".Equals(eventData.TaskType))
            {
                UpdateInProgress();
            }
        }

        protected override void AddListeners()
        {
            this.Listeners().Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);

            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            // Removes all of this widget's listeners, then lets the base class remove its own.
            this.Listeners().RemoveAll();

            base.RemoveListeners();
        }
    }
}
