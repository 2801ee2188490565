/*
 * Shows base quests grouped by category, with one category list parameter set for each category id
 * the base quest handler returns. InitializeData builds these parameters first. It then runs, in
 * order, the base screen setup, the information slot, the header and the entry list that holds the
 * category lists.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Promise = ElroRia.Moonshots.Shared.Promise;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class BaseQuestScreen : ScreenWidget<ScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(ScreenTitleBar))]
        protected StringSlotContent ScreenHeader;

        [SerializeField, SlotConstrain(typeof(InformationWidget))]
	    protected InformationSlotContent Information;

        [SerializeField, SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent BaseQuestCategoryLists;

        protected override IPromise InitializeData()
        {
            BaseQuestCategoryLists.Parameters.EntriesParameters = GetEntryParameters();
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(Information, Information.Parameters),
                () => SpawnContentInLayout(ScreenHeader, ScreenHeader.Parameters),
                () => SpawnContentInLayout(BaseQuestCategoryLists, BaseQuestCategoryLists.Parameters));
        }

        private static List<object> GetEntryParameters()
        {
            // These are category ids, each passed to one BaseQuestCategoryListParameters.
            var baseQuestCategoryTypes = Systems.Get<QuestsSystem>().BaseQuestHandler.GetQuestCategorieIds();
            var baseQuestEntrys = new List<BaseQuestCategoryListParameters>();
            for (int i = 0; i < baseQuestCategoryTypes.Count; i++)
            {
                baseQuestEntrys.Add(new BaseQuestCategoryListParameters(baseQuestCategoryTypes[i]));
            }
            
            // EntriesParameters holds plain objects, so each typed parameter set is upcast. For
            // example, ids [3, 5] give two entries.
            return baseQuestEntrys.ConvertAll(entries => (object) entries);
        }
    }
}
