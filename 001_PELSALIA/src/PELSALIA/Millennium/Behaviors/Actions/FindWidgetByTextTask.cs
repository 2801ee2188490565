using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Scripts.UI.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    /// <summary>
    /// Task to provide a string and then use the FindView utility to assist in localization timing, timing mostly
    /// </summary>
    [TaskCategory("UI"), TaskDescription("Finds a UI entry given specific parameters on screen"),
     TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}FindInPage.png")]
    public class FindWidgetByTextTask : FindWidgetToHighlightTask
    {
        // Sadly can't use the generic because behavior designer chokes while using JIT in iOS
        public SharedLocalizationKey InputLocalizationKey;

        protected override Transform DoesTargetMatch(Widget target)
        {

            // Read once per candidate so the shared variable's current value is used on each
            // check.
            LocalizationKey targetLocKeyValue = InputLocalizationKey.Value;
            // A null key matches every widget regardless of type, so the first candidate found
            // wins. Otherwise the widget must implement IHasText with an equal key.
            if ((target is IHasText hasLocKeyComponent && hasLocKeyComponent.LocalizationKey == targetLocKeyValue)
                 || targetLocKeyValue == null)
            {
                return target.transform;
            }

            return null;
        }
    }
}
