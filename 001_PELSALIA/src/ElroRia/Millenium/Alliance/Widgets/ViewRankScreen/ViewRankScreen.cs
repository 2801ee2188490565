/*
 * Lists the alliance's ranks as buttons and opens the rank details screen for the clicked rank.
 * Each button carries its rank id. The click handler writes that id into a reused parameters
 * object and sends an open-screen event naming the serialized details-screen asset.
 */
using System.Collections.Generic;
using ElroRia.Millenium.UI.Widgets.Buttons.Customization;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.ViewRankScreen
{
    public class ViewRankScreen : ScreenWidget<ScreenParameters>
    {
        #region LayoutSlots

        [SerializeField]
        [SlotConstrain(constrainType: typeof(ScreenTitleBarBase))]
        protected StringSlotContent TitleBar;

        [SerializeField]
        [SlotConstrain(constrainType: typeof(EntryList))]
        protected EntryListSlotContent Ranks;

        [SerializeField]
        [SlotConstrain(constrainType: typeof(ImageWidget))]
        protected ImageSlotContent ScreenBackground;

        #endregion

        [SerializeField] private AssetReference _viewRankDetailsScreen;

        /// <summary>
        /// Both objects are created once and reused by every click. Set overwrites their contents,
        /// so each event carries the same instances.
        /// </summary>
        private AllianceViewRankParameters _allianceViewRankParameters = new AllianceViewRankParameters();
        private OpenScreen _openScreen = new OpenScreen();

        protected override IPromise InitializeData()
        {
            Ranks.Parameters.EntriesParameters = GetButtonParameters();

            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                SpawnContentInLayout(Ranks, Ranks.Parameters),
                SpawnContentInLayout(ScreenBackground, ScreenBackground.Parameters));
        }

        private List<object> GetButtonParameters()
        {
            AllianceRightsRankHandler allianceRightsRankHandler = Systems.Get<AllianceSystem>().AllianceRightsRankHandler;
            List<int> rankIds = allianceRightsRankHandler.GetRankIds();
            List<object> buttonParams = new List<object>();

            // Walks the ids backwards, so buttons appear in reverse of GetRankIds order. For
            // example, ids [1, 2, 3] give buttons 3, 2, 1.
            for (int i = rankIds.Count - 1; i >= 0; i--)
            {
                buttonParams.Add(new EntryButtonWidgetParameters(rankIds[i], OnRankButtonClicked,
                    allianceRightsRankHandler.GetRankName(rankIds[i]), string.Empty,
                    allianceRightsRankHandler.GetRankIcon(rankIds[i]), true, string.Empty));
            }

            return buttonParams;
        }

        private void OnRankButtonClicked(int rankId)
        {
            // The clicked button's rank id reaches the details screen through the rank parameters'
            // Set.
            EventsManager.SendEvent(_openScreen.Set(_viewRankDetailsScreen.AssetName,
                _allianceViewRankParameters.Set(rankId), -1));
        }
    }
}
