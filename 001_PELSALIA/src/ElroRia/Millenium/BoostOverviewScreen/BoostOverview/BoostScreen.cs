/*
 * Builds the boost overview screen by spawning a title bar (from TitleLocId), an information
 * widget and a BoostScreenEntryList alongside the base initialization. It also listens for
 * BuildingsUpdatedEvent so the list can be refreshed once the beginner's boost has ended.
 */
using System;
using ElroRia.Millennium.Buffs;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Object = UnityEngine.Object;
using PELSALIA.Millennium;

namespace ElroRia.Millenium.BoostOverviewScreen.BoostOverview
{
    public class BoostScreen : ScreenWidget<ScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBarBase))]
        protected SlotContent TitleBar;

        [SerializeField]
        [SlotConstrain(typeof(InformationWidget))]
        protected InformationSlotContent Information;
        
        [SerializeField]
        [SlotConstrain(typeof(BoostScreenEntryList))]
        protected EntryListSlotContent BoostEntryList;

        [SerializeField]
        public LocalizationKey TitleLocId;

        protected override IPromise InitializeData()
        {
            // The screen's initialization completes only after the three spawned slots and the
            // base initialization have all finished.
            return Promise.All
            (
                SpawnContentInLayout(TitleBar, new StringParameters().Set(TitleLocId)),
                SpawnContentInLayout(Information, Information.Parameters),
                SpawnContentInLayout(BoostEntryList, BoostEntryList.Parameters),
                base.InitializeData()
            ); 
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<BuildingsUpdatedEvent>(OnBuildingsUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // RemoveAll drops every listener registered through this.Listeners(), including the
            // BuildingsUpdatedEvent handler added in AddListeners.
            this.Listeners().RemoveAll();
        }

        private void OnBuildingsUpdatedEvent(BuildingsUpdatedEvent eventData)
        {
            // BoostScreenEntryList fills EntryPrefabs only with beginner's-boost prefabs. A
            // non-empty list while the player no longer holds that boost therefore means stale
            // beginner rows are still shown, so the list is given its parameters again. In every
            // other case the event is ignored.
            if (!Systems.Get<MillenniumBuffsSystem>().HasBeginnersBoost() && BoostEntryList.Parameters.EntryPrefabs.Count > 0)
                BoostEntryList.As<BoostScreenEntryList>().UpdateData(BoostEntryList.Parameters);
        }
    }
}
