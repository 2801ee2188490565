/*
 * Holds scene-configured research assets. On Start it fetches ResearchSystem and registers itself
 * through SetHelper, after which ResearchSystem reads its notification ids and opens the tree
 * screen through it.
 */
using UnityEngine;
using ElroRia.Millenium.Research;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Millenium.Research.UI.Screens;
using ElroRia.Millenium.UnlockTree.Data;

namespace ElroRia.Millenium.Research
{
    /// <summary>
    /// For functionality not related to metadata in the client
    /// </summary>
    public class ResearchSystemHelper : MonoBehaviour 
    {
        [SerializeField] private AssetReference ResearchTreeScreenAsset;

        [SerializeField] public WodIdAsset NotificationResearchCancelled;

        [SerializeField] public WodIdAsset NotificationResearchCompleted;

        [SerializeField, NotNull] private WodIdAsset _numberOfResearchQueues;

        public int NumberOfResearchQueueWodId => _numberOfResearchQueues.Id;

        protected ResearchSystem _researchSystem;

        /// <summary>
        /// Registration happens here, so ResearchSystem has no helper until this object's Start has
        /// run.
        /// </summary>
        private void Start(){
            _researchSystem = Systems.Get<ResearchSystem>();
            _researchSystem.SetHelper (this);
        }

        /// <summary>
        /// Looks up the tree structure for the type in UnlockTreeSystem and requests the research
        /// tree screen by its asset name.
        /// </summary>
        public void OpenResearchTreeScreen(UnlockTreeStructureType type){
            ResearchTreeScreenParameters parameters = new ResearchTreeScreenParameters()
            {
                TreeStructure = Systems.Get<UnlockTreeSystem>().TreeStructures[type]
            };

            EventsManager.SendEvent(new OpenScreen().Set(ResearchTreeScreenAsset.AssetName, parameters, -1));
        }
    }
}
