/*
 * Matches a research category entry widget whose research tree contains the given characteristic
 * or level wod id. The widget's model gives the tree type, and the ResearchSystem turns that type
 * into a tree description. The description answers the containment test, and a match yields the
 * widget's transform.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Research;
using ElroRia.Millenium.Research.UI.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("UI")]
    [TaskDescription("Finds a the ResearchCategoryEntryWidget that targets specifically the given research characteristic wod id")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}FindInPage.png")]
    public class FindResearchCategoryEntryWidgetTask : FindWidgetToHighlightTask
    {
        public SharedInt InputResearchCharacteristicWodId;

        protected override Transform DoesTargetMatch(Widget target)
        {
            Widget<ResearchCategoryEntryParameters> entryWidget = target as Widget<ResearchCategoryEntryParameters>;
            // Unity's object truth test is false when the cast above produced null, so widgets
            // that are not entry widgets fall through to null.
            if (entryWidget)
            {
                var treeType = entryWidget.Model.TreeType;
               
                // The system is looked up on each call rather than cached.
                var researchSystem = Systems.Get<ResearchSystem>();
                ResearchTreeDescription treeDescription = researchSystem.GetTreeDescription(treeType);
                if (treeDescription.IsLevelOrCharacteristicWodIdContained(InputResearchCharacteristicWodId.Value))
                {
                    return target.transform;
                }
            }
            return null;
        }
    }
}
