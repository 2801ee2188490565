using System;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Scripts.UI.Utils;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{

    /// <summary>
    /// Task to know if a tab is currently selected
    /// </summary>
    [TaskCategory("UI"), TaskDescription("Indicates if a given tab is currently open"),
     TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}FindInPage.png")]
    public class IsTabOpen : FindWidgetTask
    {
        /// <summary>
        /// Its widget type is compared by exact Type equality, so a subclass of the expected tab
        /// does not match.
        /// </summary>
        public SharedScriptableWidgetType InputTabContentType;
        
        /// <summary>
        /// Overrides the update call to check if the screen with tabs is still open
        /// </summary>
        /// <returns></returns>
        public override TaskStatus OnUpdate()
        {
            Widget[] foundWidgets = FindWidgets();
            
            // Keeps waiting while the screen is absent instead of failing.
            if (foundWidgets == null)
            {
                return TaskStatus.Running;
            }
            
            // Only the first found widget that has an active tab decides the result. A mismatch
            // there fails immediately, without checking the others.
            for (int i = 0; i < foundWidgets.Length; i++)
            {
                Widget candidateTarget = foundWidgets[i];
                Type activeTabType = GetActiveTabType(candidateTarget);
                if (activeTabType != null)
                {
                    return DoesTargetMatch(activeTabType);
                }
            }
            
            // Screens found but none with an active tab are treated as still loading.
            return TaskStatus.Running;
        }

        /// <summary>
        /// Indicates if the tab type currently open is the same as expected
        /// </summary>
        /// <param name="activeTabType">Active tab</param>
        /// <returns>Indicates success if active tab is correct</returns>
        private TaskStatus DoesTargetMatch(Type activeTabType)
        {
            // Throws if the shared tab type has no value, since there is no null check here.
            Type expectedTab = InputTabContentType.Value.GetWidgetType();
            if (activeTabType == expectedTab)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }

        /// <summary>
        /// Provides the type of the active tab of a screen with tabs
        /// </summary>
        /// <param name="target">Target to inspect</param>
        /// <returns>Type of the active tab, null otherwise</returns>
        private Type GetActiveTabType(Widget target)
        {
            var screenWithTabs = target as IScreenWithTabs;
            if (screenWithTabs == null)
            {
                return null;
            }
                
            var iTabWidget = screenWithTabs.ActiveITab;
            if (iTabWidget == null)
            {
                return null;
            }

            return iTabWidget.GetType();
        }
    }
}
