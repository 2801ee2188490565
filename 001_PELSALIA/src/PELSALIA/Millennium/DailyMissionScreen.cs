/*
 * Builds a screen that lists the missions of one configured mission type. It has a refresh button
 * that opens a consumable dialog, and it keeps both the list and a countdown title current.
 * InitializeData fills the list parameters from the quests system and wires the refresh action,
 * then spawns the title bar, refresh button, section title and list together; the information slot
 * is spawned before the empty-state label is shown or hidden. AddListeners subscribes to mission
 * updates and registers a per-update callback that rewrites the section title with the time until
 * reset; RemoveListeners undoes both. A refresh takes two steps: OnRefresh records whether a
 * refresh consumable is held and opens the dialog, then the dialog's callback sends the refresh
 * request using that recorded flag.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Consumables.Widgets.Dialogs;
using ElroRia.Millenium.Quest;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{ 
    public class DailyMissionScreen : ScreenWidget<ScreenParameters>
    {
      #region Variables, Constants, Properties

      [SerializeField] [SlotConstrain(typeof(ScreenTitleBarBase))] 
      protected StringSlotContent TitleBar;

      [SerializeField] [SlotConstrain(typeof(SectionTitle))]
      protected SectionTitleSlotContent SectionTitle;

      [SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))]
      protected DefaultButtonSlotContent Refresh;

      [SerializeField] [SlotConstrain(typeof(InformationWidget))]
      protected InformationSlotContent Information;

      [SerializeField] [SlotConstrain(typeof(LabelWidget))]
      protected LabelSlotContent MissionsEmptyInfo;

      [SerializeField] [SlotConstrain(typeof(EntryList))] 
      protected EntryListSlotContent Missions;

      /// <summary>
      /// Localization key handed to every mission entry for its button.
      /// </summary>
      [SerializeField] private LocalizationKey _buttonKey;
      /// <summary>
      /// Selects which missions are listed, filters incoming MissionsUpdatedEvent, and is sent in
      /// the refresh request.
      /// </summary>
      [SerializeField] private MissionType _missionType;
      [SerializeField] private AssetReference _refreshUseConsumableDialog;
      [SerializeField] private WodIdAsset _refreshConsumableId;

      /// <summary>
      /// Written in OnRefresh and read later in OnUseRefreshConsumable, so the request reflects
      /// whether a consumable was held when the dialog was opened.
      /// </summary>
      private bool _hasConsumable;

      #endregion
      #region UI Methods
      protected override IPromise InitializeData()
      {
        // The entry parameters must be set before the list is spawned below, and the empty-state
        // check at the end reads the count of this same list.
        Missions.Parameters.EntriesParameters = GetMissionEntriesParameters();
        Refresh.Parameters.Action = OnRefresh;
            
        // Promise.Sequence makes the empty-state label wait until the information panel has
        // finished spawning; the other spawns are not ordered relative to one another.
        return Promise.All(
          base.InitializeData(),
          SpawnContentInLayout(TitleBar, TitleBar.Parameters),
          SpawnContentInLayout(Refresh, Refresh.Parameters),
          SpawnContentInLayout(SectionTitle, SectionTitle.Parameters),
          SpawnContentInLayout(Missions, Missions.Parameters),
          
          Promise.Sequence(
            () => SpawnContentInLayout(Information, Information.Parameters),
            () => ShowEmptyMissionInfo(Missions.Parameters.EntriesParameters.Count <= 0)));
      }
            
      protected override void AddListeners()
      {
        this.Listeners().Add<MissionsUpdatedEvent>(OnMissionsUpdatedEvent);
        // UpdateResetTime runs on every update while listeners are registered, so the countdown in
        // the section title stays current.
        UpdatesManager.AddUpdate(UpdateResetTime, this);
        base.AddListeners();
      }

      protected override void RemoveListeners()
      {
        this.Listeners().RemoveAll();
        UpdatesManager.RemoveUpdate(UpdateResetTime);
        base.RemoveListeners();
      }

      /// <summary>
      /// Spawns the empty-state label the first time it is needed and afterwards only toggles its
      /// visibility. If showInfo is false and the label was never spawned, nothing happens. A
      /// resolved promise is returned unless a spawn was started.
      /// </summary>
      private IPromise ShowEmptyMissionInfo(bool showInfo)
      {
        if (showInfo)
        {
          //check for null
          if (MissionsEmptyInfo.contentInstance == null)
          {
            return  SpawnContentInLayout(MissionsEmptyInfo, MissionsEmptyInfo.Parameters);
          }
          else
          {
            MissionsEmptyInfo.As<LabelWidget>().Visible = true;
          }
        }
        else if (MissionsEmptyInfo.contentInstance != null)
        {
          MissionsEmptyInfo.As<LabelWidget>().Visible = false;
        }
        return Promise.Resolved();
      }
      #endregion
      #region Methods

      /// <summary>
      /// Creates one collapsed accordion entry per mission of _missionType, in the order the
      /// missions handler returns them. An empty result makes the callers show the empty-state
      /// label.
      /// </summary>
      private List<object> GetMissionEntriesParameters()
      {
        List<MissionData> missions = Systems.Get<QuestsSystem>().QuestMissionsHandler.GetMissionsByType(_missionType);
        var entriesParameters = new List<object>();
        for (int i = 0; i < missions.Count; i++)
        { 
          entriesParameters.Add(new MissionAccordionEntryParameters
                                {
                                  ShowAccordionContent = false,
                                  MissionData = missions[i],
                                  ButtonLocalizationKey = _buttonKey
                                });
        }

        return entriesParameters;
      }
      
      /// <summary>
      /// Opens the consumable dialog for the refresh consumable in the player's store, passing
      /// OnUseRefreshConsumable as the dialog callback.
      /// </summary>
      private void OnRefresh()
      {
        var inventoryManager = Systems.Get<InventorySystem>();
        var consumablesSystem = Systems.Get<ConsumablesSystem>();

        // With at least one consumable the dialog offers "use"; with none it offers "buy", whose
        // callback buys one and uses it.
        _hasConsumable = inventoryManager.GetConsumableCountById(_refreshConsumableId.Id) > 0;
        var actionType = _hasConsumable ? ConsumableEntry.ActionType.Use : ConsumableEntry.ActionType.Buy;
        Action<int> action = OnUseRefreshConsumable;
      
        ConsumableUseDialogParameters consumableDialogParams = new ConsumableUseDialogParameters()
          .Set(action,
               actionType,
               _refreshConsumableId.Id,
               consumablesSystem.PlayerStoreId);
      
        EventsManager.SendEvent(new OpenDialog().Set(_refreshUseConsumableDialog.AssetName, consumableDialogParams));
      }

      /// <summary>
      /// The dialog's int argument is not used; the refresh request carries the mission type and
      /// consumable id, and buys one when none is held.
      /// </summary>
      private void OnUseRefreshConsumable(int value)
      {
        EventsManager.SendEvent(new RefreshMissionTypeEvent().Set(_missionType, _refreshConsumableId.Id, !_hasConsumable));
      }

      private void OnMissionsUpdatedEvent(MissionsUpdatedEvent eventData)
      {
        // Updates for this screen's type or for MissionType.Total rebuild the list; updates for
        // any other type are ignored.
        if (eventData.MissionType == _missionType || eventData.MissionType == MissionType.Total)
        {
          Missions.Parameters.EntriesParameters = GetMissionEntriesParameters();
          // Once the list has updated, FocusListItem runs with no target, which forces the scroll
          // position to 1.
          Missions.As<EntryList>().UpdateData(Missions.Parameters).Then(() =>
          {
            FocusListItem();
          });
          
          // Runs straight away rather than after the list update, toggling the empty-state label
          // from the new entry count.
          ShowEmptyMissionInfo(Missions.Parameters.EntriesParameters.Count <= 0);
        }
      }
      #endregion
      #region Helper Methods
      /// <summary>
      /// With the default targetId of -1, the scroll rect is forced to normalized position 1; any
      /// other id focuses that entry after two frames. If there is no ScrollRectMoonshots child,
      /// nothing happens.
      /// </summary>
      protected void FocusListItem(int targetId = -1)
      {
        var scrollRect = gameObject.GetComponentInChildren<ScrollRectMoonshots>();
        if (scrollRect != null)
        {
          if (targetId != -1)
          {
            var entryList = Missions.As<EntryList>();
            Promise.Sequence(
              () => Promise.Resolved().WaitFrames(2),
              () => scrollRect.FocusListItem(entryList, targetId));
          }
          else
          {
            scrollRect.ForceScrollPosition(1f);
          }
        }
      }
      #endregion

      #region TimeChange
      private void UpdateResetTime()
      {
        SectionTitle.As<SectionTitle>().Text = GetLocalizedText();
      }
    
      private string GetLocalizedText()
      {
        // The reset time is taken for QuestType.DailyMissions whatever _missionType is.
        var timeRemaining = Systems.Get<QuestsSystem>().GetTimeUntilResetByQuestType(QuestType.DailyMissions);
        // Truncates to whole seconds and clamps negatives to 0, e.g. -5.3 becomes -5 and then 0,
        // while 90.9 becomes 90.
        var timeString = Mathf.Clamp((int) timeRemaining, 0, int.MaxValue).ToTimeString();
        // The formatted time is inserted as an argument into the section title's localization key.
        return Systems.Get<LocalizationSystem>().Text(SectionTitle.Parameters.LocKey, timeString);
      }
      #endregion
    }
}
