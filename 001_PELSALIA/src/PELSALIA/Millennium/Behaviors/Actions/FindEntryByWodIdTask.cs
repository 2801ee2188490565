/*
 * Matches an on-screen widget by wod id alone. It returns the widget's transform when the widget
 * implements IHasWodId and its id equals InputEntryWodId, and null otherwise.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("UI")]
    [TaskDescription("Finds a UI entry given specific parameters on screen")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}FindInPage.png")]
    public class FindEntryByWodIdTask : FindWidgetToHighlightTask
    {
        public SharedInt InputEntryWodId;
        
        protected override Transform DoesTargetMatch(Widget target)
        {
            IHasWodId hasWodId = target as IHasWodId;
            // There is no text check, so any widget type that carries the id matches.
            return hasWodId != null && hasWodId.GetWodId() == InputEntryWodId.Value ?
                target.transform : 
                null;
        }
    }
}
