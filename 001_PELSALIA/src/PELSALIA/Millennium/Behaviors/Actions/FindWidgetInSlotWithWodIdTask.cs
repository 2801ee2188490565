using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    /// <summary>
    /// Task to find UI elements contained in a slot that has a specific wod id
    /// </summary>
    [TaskCategory("UI"),
     TaskDescription(
         "Finds a UI widget assuming it is contained within a slot that has a wod id. Use when the widget itself has no better way of being identified. Finding by localization key or by its own target wod id is preferred."),
     TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}FindInPage.png")]
    public class FindWidgetInSlotWithWodIdTask : FindWidgetToHighlightTask
    {
        /// <summary>
        /// Takes precedence over the integer field below whenever it is assigned.
        /// </summary>
        [Tooltip(
             "Wod Id that the slot where this widget is located is targeting. Use field below if you don't have an asset to reference")]
        public WodIdAsset InputHasWodIdFromAssetOfParent;

        /// <summary>
        /// Used only when no asset is assigned. An unset shared int is compared as its value, so a
        /// slot whose wod id equals that value still matches.
        /// </summary>
        [Tooltip(
             "Wod Id that the slot where this widget is located is targeting. Field above has preference, if present")]
        public SharedInt InputHasWodIdOfParent;

        /// <summary>
        /// Checks if this target is of the expected wod id type
        /// </summary>
        /// <param name="target">Widget to test for wod id</param>
        /// <returns>Transform of the target if matched or ignored</returns>
        protected override UnityEngine.Transform DoesTargetMatch(Widget target)
        {
            // Searches the widget itself as well as its ancestors, so a widget that carries its
            // own wod id is compared before any enclosing slot.
            IHasWodId parentHasWodId = target.GetComponentInParent<IHasWodId>();
            int expectedWodId = GetExpectedWodId();

            // Widgets with no IHasWodId anywhere up the hierarchy never match, whatever the
            // expected id is.
            if (parentHasWodId != null && parentHasWodId.GetWodId() == expectedWodId)
            {
                return target.transform;
            }

            return null;
        }

        /// <summary>
        /// Provides the wod id to inspect
        /// </summary>
        /// <returns>The chosen wod id</returns>
        private int GetExpectedWodId()
        {
            // Asset wins over the shared int, so clearing the asset is the only way to make the
            // integer field take effect.
            if (InputHasWodIdFromAssetOfParent != null)
            {
                return InputHasWodIdFromAssetOfParent.Id;
            }

            return InputHasWodIdOfParent.Value;
        }
    }
}
