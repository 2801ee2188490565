/*
 * Matches a ScreenTabButton whose tab prefab carries the requested localization key, and returns
 * the button's transform. Each link from widget to button, model and prefab is null-checked, and
 * any missing link yields null.
 */
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("UI")]
    [TaskDescription("Finds screen tab searching for its title. Works only on ScreenTabButton-s")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}FindInPage.png")]
    public class FindScreenTabButtonByTextTask : FindWidgetToHighlightTask
    {
        public SharedLocalizationKey InputLocalizationKey;
        
        protected override Transform DoesTargetMatch(Widget target)
        {
            ScreenTabButton tabButton = target as ScreenTabButton;
            if (tabButton == null)
            {
                return null;
            }

            ScreenTabButtonParameters tabButtonParameters = tabButton.Model;
            if (tabButtonParameters == null)
            {
                return null;
            }

            ITabWidget tabPrefab = tabButtonParameters.TabPrefab;
            // The key compared here is the one on the model's TabPrefab.
            return tabPrefab != null && tabPrefab.LocalizationKey == InputLocalizationKey.Value ? 
                target.transform : 
                null;
        }
    }
}
