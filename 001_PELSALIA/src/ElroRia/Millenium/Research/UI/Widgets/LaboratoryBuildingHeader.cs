/*
 * Specializes the building header for the laboratory: "RESEARCH" becomes the secondary task type,
 * and the task list refreshes whenever a research task changes. Active-task events for other task
 * types are ignored.
 */
using System;
using ElroRia.Millenium.Buildings.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Research.UI.Widgets
{
    public sealed class LaboratoryBuildingHeader : BuildingHeader
    {
        protected override string SecondaryTask
        {
            get { return "RESEARCH"; }
        }

        private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData)
        {
            if ("RESEARCH".Equals(eventData.TaskType))
            {
                RefreshTaskList();
            }
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            // Subscribed after the base class adds its own listeners.
            this.Listeners().Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            this.Listeners().RemoveAll();
        }
    }
}
