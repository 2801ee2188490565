/*
 * Builds the sections of a scouting report from its modules. For each module type, in the fixed
 * order of calls in UpdateAndSpawnContent, AddListModuleToShow checks whether the report shows
 * that module, fetches its list data, writes it into the module's slot and queues a deferred
 * spawn. The queue then runs as a sequence. InitializeData and ApplyParameters both cache the
 * report and rebuild, and a report without details shows nothing.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
  public sealed class MailScoutingModulesWidget : MailDetailsContentWidget
  {
#pragma warning disable 0649
    [SlotConstrain(typeof(MailDetailsListWithHeaderWidget))]
    [SerializeField] MailDetailsListWithHeaderSlotContent ResourceList, BuildingList, DefendingTroopsList, ReinforcingTroopsList, DefendingTrapsList, TargetPlayer, CommanderInfo, CommanderBoosts, ReinforcingPlayers, CommanderEquipmentBoosts, PossibleLoot;
#pragma warning restore 0649

    MailScoutReportData _currentModel;

    protected override IPromise InitializeData()
    {
      // Explicit cast: mail data that is not a MailScoutReportData throws InvalidCastException.
      _currentModel = (MailScoutReportData)Model.MailData;
      return UpdateAndSpawnContent();
    }

    public override void ApplyParameters(MailDataParameters parameters)
    {
      base.ApplyParameters(parameters);
      _currentModel = (MailScoutReportData)Model.MailData;
      UpdateAndSpawnContent();
    }
     
    IPromise UpdateAndSpawnContent()
    {
      // Clears before each rebuild, since ApplyParameters runs this method again.
      ClearWidgets();
      if (!_currentModel.HasDetails)
      {
        return Promise.Resolved();
      }

      var actions = new List<Func<IPromise>>();

      // The call order below is the display order; a module for which IsModuleShowed is false adds
      // nothing.
      AddListModuleToShow(ref actions, ScoutingListModuleType.TargetPlayer, TargetPlayer);
      AddListModuleToShow(ref actions, ScoutingListModuleType.CommanderInfo, CommanderInfo);
      AddListModuleToShow(ref actions, ScoutingListModuleType.CommanderBoosts, CommanderBoosts);
      AddListModuleToShow(ref actions, ScoutingListModuleType.CommanderEquipmentBoosts, CommanderEquipmentBoosts);
      AddListModuleToShow(ref actions, ScoutingListModuleType.Resources, ResourceList);
      // Resources and Unobtanium share ResourceList. When both are shown, each deferred spawn
      // writes its own module data into the slot parameters right before it runs.
      AddListModuleToShow(ref actions, ScoutingListModuleType.Unobtanium, ResourceList);
      AddListModuleToShow(ref actions, ScoutingListModuleType.DefendingTroops, DefendingTroopsList);
      AddListModuleToShow(ref actions, ScoutingListModuleType.Traps, DefendingTrapsList);
      AddListModuleToShow(ref actions, ScoutingListModuleType.PossibleLoot, PossibleLoot);
      AddListModuleToShow(ref actions, ScoutingListModuleType.ReinforcingPlayers, ReinforcingPlayers);
      AddListModuleToShow(ref actions, ScoutingListModuleType.ReinforcingTroops, ReinforcingTroopsList);
      AddListModuleToShow(ref actions, ScoutingListModuleType.Buildings, BuildingList);
      // Promise.Sequence starts each spawn after the previous one resolves; with no modules shown,
      // an already resolved promise is returned.
      if (actions.Count > 0) 
      { 
        return Promise.Sequence(actions);
      }
      return Promise.Resolved();
    }

    private void AddListModuleToShow(ref List<Func<IPromise>> actions, ScoutingListModuleType moduleType, MailDetailsListWithHeaderSlotContent slotContent)
    {
      if (_currentModel.IsModuleShowed(moduleType))
      {
        // Data is fetched once, using the slot's entry helper prefab, and is captured by the
        // lambda below.
        var scoutingData = _currentModel.GetListDataForModuleByType(moduleType, slotContent.Parameters.EntryHelperPrefab);
        // The slot holds this module's data right away, before the deferred spawn runs.
        slotContent.Parameters.ListParameters = scoutingData.ListParameters;
        slotContent.Parameters.HeaderRightText = scoutingData.HeaderRightText;
        // The lambda reapplies this module's data to the slot when it runs, since a shared slot
        // may have been given another module's data after this one was added.
        actions.Add(() =>
        {
          slotContent.Parameters.ListParameters = scoutingData.ListParameters;
          slotContent.Parameters.HeaderRightText = scoutingData.HeaderRightText;
          return SpawnContentInLayout(slotContent, slotContent.Parameters);
        });
        UsedSlots.Add(slotContent);
      }
    }
  }
}
