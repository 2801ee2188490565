/*
 * Builds a screen that shows alliance management categories as a list of buttons. InitializeData
 * fills the option list's entry parameters from the AllianceManageHandler, then spawns the title
 * bar, information panel and list together, so the list is already populated when it first
 * appears. A tapped entry's category id is resolved back to a category, and the handler performs
 * that category's action. While listeners are active, an AllianceMemberUpdatedEvent flagged IsSelf
 * rebuilds the entries and pushes them into the spawned list.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.Buttons.Customization;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets
{
    public class ManageAllianceScreen : ScreenWidget<ScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(ScreenTitleBarBase))]
        protected StringSlotContent TitleBar;
        [SerializeField, SlotConstrain(typeof(InformationWidget))]
        protected InformationSlotContent Information;
        [SerializeField, SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent OptionsLists;

        public LocalizationKey TitleKey;

        protected override IPromise InitializeData()
        {
            // Must be assigned before the spawn below, because the list is spawned with these
            // parameters.
            OptionsLists.Parameters.EntriesParameters = GetOptionEntriesParameters();
            return Promise.All(base.InitializeData(),
                               SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                               SpawnContentInLayout(Information, Information.Parameters),
                               SpawnContentInLayout(OptionsLists, OptionsLists.Parameters));
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners()
                .Add<AllianceMemberUpdatedEvent>(OnAllianceMemberUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Clears every listener registered through this.Listeners(), including the
            // member-update handler.
            this.Listeners().RemoveAll();
        }
       
        /// <summary>
        /// Produces one entry per category id, in the handler's order, each upcast to object for
        /// the untyped entry list; no categories gives an empty list.
        /// </summary>
        private List<object> GetOptionEntriesParameters()
        {
            var allianceSystem = Systems.Get<AllianceSystem>();

            var entries = new List<EntryButtonWidgetParameters>();

            var categories = allianceSystem.AllianceManageHandler.GetManageAllianceScreenCategories();

            for (int i = 0; i < categories.Count; i++)
            {
                var categoryValue = allianceSystem.AllianceManageHandler.GetManageAllianceScreenCategory(categories[i]);
                string title = allianceSystem.AllianceManageHandler.GetLocalizedManageAllianceScreenTitle(categoryValue);
                string icon = allianceSystem.AllianceManageHandler.GetAllianceManageCategoryIcon(categoryValue);

                // OnEntryButton resolves its int argument through GetManageAllianceScreenCategory.
                entries.Add(new EntryButtonWidgetParameters(categories[i], OnEntryButton, title, string.Empty, icon, true, string.Empty));
            }

            return entries.ConvertAll(entry => (object)entry);
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Called after initialization, when the spawned title bar can be cast and given its
            // title.
            TitleBar.As<ScreenTitleBarBase>().SetTitle(TitleKey.Key);
        }

        private void OnEntryButton(int categoryId)
        {
            var allianceHandler = Systems.Get<AllianceSystem>().AllianceManageHandler;

            allianceHandler.PerformActionByManageAllianceScreenCategoryType(allianceHandler.GetManageAllianceScreenCategory(categoryId));
        }


        private void OnAllianceMemberUpdatedEvent(AllianceMemberUpdatedEvent eventData)
        {
            // Updates about other members are ignored.
            if (eventData.IsSelf)
            {
                OptionsLists.Parameters.EntriesParameters = GetOptionEntriesParameters();
                OptionsLists.As<EntryList>().UpdateData(OptionsLists.Parameters);
            }
        }
    }
}
