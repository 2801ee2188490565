/*
 * Shows the research tree for the tree structure given in the screen parameters, under a title bar
 * and a section title. The section title is a localized key built by formatting the name affix
 * with the tree's ResearchTreeId. The base initialization and the three slot spawns run together
 * through Promise.All. The screen also subscribes to ResearchUpdatedEvent.
 */
using ElroRia.Millenium.UnlockTree.Data;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millenium.SkillTree;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Research.UI.Screens
{
    public class ResearchTreeScreen : ScreenWidget<ResearchTreeScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBar))]
        protected StringSlotContent TitleBar;

        [SerializeField]
        [SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent ResearchTitleBar;

        [SerializeField]
        [SlotConstrain(typeof(SkillTreeWidget))]
        protected SkillTreeSlotContent ResearchTree;

        protected override IPromise InitializeData()
        {
            // The tree structure must be assigned before the tree slot is spawned, because the
            // same Parameters object is handed to it.
            ResearchTree.Parameters.TreeStructure = Model.TreeStructure;
            ResearchSystem researchSystem = Systems.Get<ResearchSystem>();
            LocalizationSystem locSys = Systems.Get<LocalizationSystem>();
            PELSALIA.Millennium.Affix researchTreeName = Systems.Get<PELSALIA.Millennium.IAffixesHolder>().Affixes.Name;
            // The tree type's ResearchTreeId is formatted with the name affix, and the result is
            // passed to locSys.Text to get the displayed text.
            ResearchTitleBar.Parameters.Text = locSys.Text(researchTreeName.Format(researchSystem.GetTreeDescription(Model.TreeStructure.TreeType).ResearchTreeId));

            // Promise.All starts every spawn together, so unlike a sequence, none of them waits
            // for another.
            return Promise.All(
                    base.InitializeData(),
                    SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                    SpawnContentInLayout(ResearchTitleBar, ResearchTitleBar.Parameters),
                    SpawnContentInLayout(ResearchTree, ResearchTree.Parameters));
        }

        protected void OnResearchUpdated(ResearchUpdatedEvent eventData)
        {
        }

        protected override void AddListeners()
        {
            this.Listeners().Add<ResearchUpdatedEvent>(OnResearchUpdated);

            base.AddListeners();
        }
    }

    public class ResearchTreeScreenParameters : ScreenParameters
    {
        public UnlockTreeStructure TreeStructure;
    }
}
