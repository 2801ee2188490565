/*
 * Fills a building tab with one category entry for each research tree type that ResearchSystem
 * reports. Each entry carries its tree type, the "RESEARCH" task type and a name key formatted
 * from the tree's ResearchTreeId. Selecting an entry opens that type's research tree screen.
 * ResearchTreeTabParameters holds an UnlockTreeStructure for a tab.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Millenium.UnlockTree.Data;
using ElroRia.Millenium.Research.UI.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Research.UI.Tabs
{
    public class ResearchCategoriesTab : TabWidget<BuildingScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent CategoryList;

        protected override IPromise InitializeData()
        {
            // The entries are built before the list is spawned, because they travel in the list's
            // Parameters.
            CategoryList.Parameters.EntriesParameters = CreateResearchCategoryParams();

            return Promise.All(
                SpawnContentInLayout(CategoryList, CategoryList.Parameters)
            );
        }

        private List<object> CreateResearchCategoryParams()
        {
            var parameters = new List<object>();

            var researchSystem = Systems.Get<ResearchSystem>();
            List<UnlockTreeStructureType> treeTypes = researchSystem.GetResearchTreeTypes();
            PELSALIA.Millennium.Affixes affixes = Systems.Get<PELSALIA.Millennium.IAffixesHolder>().Affixes;
            for(int i = 0; i < treeTypes.Count; ++i)
            {
                // Declared inside the loop, so each selection lambda captures its own tree type
                // and not the last one in the list.
                UnlockTreeStructureType type = treeTypes[i];
                parameters.Add(new ResearchCategoryEntryParameters()
                {
                    TreeType = type,
                    QueueTaskType = "RESEARCH",
                    CategoryNameId = affixes.Name.Format(researchSystem.GetTreeDescription(type).ResearchTreeId),
                    OnEntrySelected = (int id) => 
                    {    
                        ResearchSystem rss = Systems.Get<ResearchSystem>();
                        rss.OpenResearchTreeScreen(type);
                    }
                });
            }
            return parameters;
        }
    }

    public class ResearchTreeTabParameters : WidgetParameters
    {
        public UnlockTreeStructure TreeStructure;
    }
}
