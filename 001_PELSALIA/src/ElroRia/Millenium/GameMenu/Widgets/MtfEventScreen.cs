/*
 * Screen listing the current season's entries, one regional and one alliance, alongside a title
 * bar, an information widget and an image. The list parameters are built from
 * MtfSystem.CurrentSeason. MtfSystem is asked to query the season during InitializeData,
 * OnInitialized and on alliance updates. Whenever CurrentMtfSeasonUpdatedEvent arrives, the
 * entries are rebuilt and pushed to the spawned list.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Shared;
using JetBrains.Annotations;
using UnityEngine;

namespace ElroRia.Millenium.GameMenu.Widgets
{
    public class MtfEventScreen : ScreenWidget<ScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(ScreenTitleBar))] protected SlotContent TitleBar;
        
        [UsedImplicitly, SerializeField, SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent _eventsList;
        [UsedImplicitly, SerializeField, SlotConstrain(typeof(PELSALIA.Millennium.InformationWidget))]
        private InformationSlotContent _infomration;
        [UsedImplicitly, SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent _imageWidget;

        [SerializeField, Localize] protected LocalizationKey RegionalEventTitle;
        [SerializeField, Localize] protected LocalizationKey AllianceEventTitle;
        
        private MtfSystem _mtfSystem;

        
        protected override IPromise InitializeData()
        {
            _mtfSystem = Systems.Get<MtfSystem>();
            _mtfSystem.QueryCurrentSeason();
            // Runs before spawning, so the list spawns with entries built from whatever season
            // MtfSystem already holds, possibly none.
            UpdateEventEntries();

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(TitleBar),
                SpawnContentInLayout(_eventsList, _eventsList.Parameters),
                SpawnContentInLayout(_infomration, _infomration.Parameters),
                SpawnContentInLayout(_imageWidget, _imageWidget.Parameters)
            ).Then(PostInit);
        }

        private void PostInit()
        {
          
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            
           _mtfSystem.QueryCurrentSeason();
           var localizationSystem = Systems.Get<LocalizationSystem>();
            // The title comes from the helper's ScreenTitle key, not from either entry title
            // field.
            var title = localizationSystem.Text(_mtfSystem.Helper.ScreenTitle);
            
            TitleBar.As<ScreenTitleBar>().SetTitle(title);

        }
        
        
        
        /// <summary>
        /// Alliance gets AllianceEventTitle, and any other type gets RegionalEventTitle.
        /// </summary>
        private MtfEventEntryModel MakeMtfEventEntry([CanBeNull] MtfSeason season, MtfSeasonType type)
        {
            return new MtfEventEntryModel()
            {
                TitleId = type == MtfSeasonType.Alliance?AllianceEventTitle:RegionalEventTitle,
                Season = season,
                Type = type
            };
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<CurrentMtfSeasonUpdatedEvent>(OnCurrentSeasonUpdated)
                .Add<ServerAllianceUpdatedEvent>(OnAllianceUpdate);
            base.AddListeners();
        }

        /// <summary>
        /// Only re-queries the season; the list itself is rebuilt only in OnCurrentSeasonUpdated.
        /// </summary>
        private void OnAllianceUpdate(ServerAllianceUpdatedEvent serverAllianceUpdatedEvent)
        {
            _mtfSystem.QueryCurrentSeason();
        }

        /// <summary>
        /// Always produces two entries, Regional first and then Alliance. With no season both carry
        /// a null Season and show the no-event text. This only sets the list parameters.
        /// </summary>
        private void UpdateEventEntries()
        {
            var customData = new List<object>();
            if (_mtfSystem.CurrentSeason != null)
            {
                customData.Add(MakeMtfEventEntry(_mtfSystem.CurrentSeason,MtfSeasonType.Regional));
                customData.Add(MakeMtfEventEntry(_mtfSystem.CurrentSeason,MtfSeasonType.Alliance));
            }
            else
            {
                customData.Add(MakeMtfEventEntry(null,MtfSeasonType.Regional));
                customData.Add(MakeMtfEventEntry(null,MtfSeasonType.Alliance));
            }

            _eventsList.Parameters.EntriesParameters = customData;

        }

        private void OnCurrentSeasonUpdated(CurrentMtfSeasonUpdatedEvent eventData)
        {
            UpdateEventEntries();
            // Pushes the rebuilt parameters to the list that has already spawned.
            _eventsList.As<EntryList>().UpdateData(_eventsList.Parameters);
        }


        protected override void RemoveListeners()
        {
            // RemoveAll drops every listener registered on this screen, including both listeners
            // added in AddListeners.
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        /// <summary>
        /// Rebuilds the parameters from the season held now. Unlike OnCurrentSeasonUpdated, it does
        /// not call UpdateData on the spawned list.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            UpdateEventEntries();
        }
    }
}
