/*
 * Carries the input of a requirement list: the requirements and costs to check, the task queue
 * type to watch, a status callback, and whether a title is shown.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters
{
    [Serializable]
    public class RequirementListParameters : WidgetParameters
    {
        public List<IActualRequirementWod> Requirements;
        public List<IQuantityItemWod> Costs;
        public string QueueTaskType;
        public Action StatusUpdatedCallback;
        public bool SpawnTitle = true;
    }
}
