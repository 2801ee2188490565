using ElroRia.Moonshots.Shared;
using UnityEngine;

/// <summary>
/// @ingroup Research
/// @{
/// </summary>

/// <summary>
/// Widget that shows a message for when a user is not able to upgrade a research node.
/// </summary>
namespace ElroRia.Millenium.Research.UI.Widgets
{
    /// <summary>
    /// Only spawns its description label; the text comes from the slot's serialized parameters.
    /// </summary>
    public class ResearchInProgressWidget : Widget<WidgetParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Description;

        protected override IPromise InitializeData()
        {
            return Promise.All(SpawnContentInLayout(Description, Description.Parameters));
        }
    }
}
/** @} */ // end of Research
