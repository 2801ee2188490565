/*
 * Base for tree actions that look widgets up on screen: OnStart copies the shared widget-type
 * variables into plain fields, and subclasses call FindWidgets from OnUpdate, which passes the
 * cached target type, parent types and child-search flag to FindViewUtil.GetTargetsFrom.
 */
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Scripts.UI.Utils;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{

    public abstract class FindWidgetTask : Action
    {
        public SharedScriptableWidgetType[] InputParentsType;
        public SharedScriptableWidgetType InputTargetType;

        [Tooltip("Indicates if it should search the view also in its children. This is considerably expensive, please turn off when you know the view is directly accessible")]
        public bool ShouldSearchInChildren = true;

        /// <summary>
        /// Cached copies of the shared values, filled by OnStart; the parent array keeps the same
        /// order and length as InputParentsType.
        /// </summary>
        private ScriptableTypes.ScriptableWidgetType[] _widgetParentTypes;
        private ScriptableTypes.ScriptableWidgetType _widgetTargetType;

        /// <summary>
        /// Transforms the serialized shared variables into types
        /// </summary>
        public sealed override void OnStart()
        {
            _widgetParentTypes = new ScriptableTypes.ScriptableWidgetType[InputParentsType.Length];
            for (int i = 0; i < InputParentsType.Length; i++)
            {
                SharedScriptableWidgetType type = InputParentsType[i];
                _widgetParentTypes[i] = type.Value;
            }

            _widgetTargetType = InputTargetType?.Value;
        }

        /// <summary>
        /// Finds the widgets
        /// </summary>
        /// <returns>The widget if found, or null </returns>
        protected Widget[] FindWidgets()
        {
            // When the cached target is null, OnStart is re-run to refresh the cache; the query
            // only proceeds if the target type now resolves to a value, otherwise null is
            // returned.
            if (_widgetTargetType == null)
            {
                OnStart(); // for tests
                if (InputTargetType == null)
                {
                    return null;
                }

                if (InputTargetType.Value == null)
                {
                    return null;
                }
            }

            return FindViewUtil.GetTargetsFrom(_widgetTargetType, _widgetParentTypes, ShouldSearchInChildren);
        }
    }
}
