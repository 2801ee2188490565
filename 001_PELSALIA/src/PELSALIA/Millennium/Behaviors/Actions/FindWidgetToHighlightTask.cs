using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.Scripts.UI.Utils;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{

    /// <summary>
    /// Task to provide a string and then use the FindView utility to assist in localization timing, timing mostly
    /// </summary>
    [TaskCategory("UI"), TaskDescription("Finds a UI entry given specific parameters on screen"),
     TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}FindInPage.png")]
    public abstract class FindWidgetToHighlightTask : FindWidgetTask
    {
        /// <summary>
        /// Written only on success, so a failed or still running search leaves the previous value
        /// in place.
        /// </summary>
        public SharedTransform OutputTransformToHighlight;

        /// <summary>
        /// Off means one pass only, so the task fails immediately if the widget is not on screen
        /// yet.
        /// </summary>
        [Tooltip("Indicates if the task should try until view is found or fail when not found")]
        public bool ShouldRetry = true;

        /// <summary>
        /// Indicates if the conditions of the task are met and the widget should be highlighted
        /// </summary>
        /// <param name="target">Widget to inspect in the task</param>
        /// <returns>Indicates that the target should be selected</returns>
        protected abstract UnityEngine.Transform DoesTargetMatch(Widget target);

        /// <summary>
        /// Overrides the update call to inspect for the widgets and check if conditions are met
        /// </summary>
        /// <returns></returns>
        public override TaskStatus OnUpdate()
        {
            // Re-queried every tick, so widgets that appear later, for example after loading or
            // localization, are picked up.
            Widget[] foundWidgets = FindWidgets();

            if (foundWidgets != null)
            {
                for (int i = 0; i < foundWidgets.Length; i++)
                {
                    Widget candidateTarget = foundWidgets[i];
                    // The first candidate in the returned order that yields a transform wins.
                    // Later matches are ignored.
                    UnityEngine.Transform transformToSelect = DoesTargetMatch(candidateTarget);
                    // Uses Unity's implicit bool conversion, so a destroyed transform also counts
                    // as no match.
                    if (transformToSelect)
                    {
                        OutputTransformToHighlight.SetValue(transformToSelect);
                        return TaskStatus.Success;
                    }
                }
            }


            // A null result, an empty result and no matching candidate all end up here.
            return ShouldRetry ? TaskStatus.Running : TaskStatus.Failure;
        }
    }
}
