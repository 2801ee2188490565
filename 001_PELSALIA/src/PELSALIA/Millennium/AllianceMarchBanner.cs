/*
 * Banner that shows one allied rally the player has joined, or hides itself when there is none.
 * InitializeData asks the server for the rally warning and builds entry parameters whose action is
 * OnEntryClick. After that, a march update picks the joined rally with the least time remaining,
 * and a server rally warning supplies its march directly. Both paths go through UpdateMarch, which
 * writes the march to the model and the entry parameters and then spawns or refreshes the single
 * entry widget. Clicking the entry opens the rally screen, a reinforce setup or the embassy, then
 * passes the march on to the model's own action.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Buildings.Events;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
  public class AllianceMarchBanner : Widget<MarchEntryParameters>
  {
    [SerializeField]
    [SlotConstrain(typeof(MarchEntryBase))]
    protected SlotContent MarchWidget;

    [SerializeField]
    private GenericDialogData _noEmbassyDialogue;

    private MarchSystem _marchSystem;
    private AllianceSystem _allianceSystem;
    /// <summary>
    /// Created in InitializeData; CurrentMarch and UpdateMarch dereference it, so InitializeData
    /// must run before either is used.
    /// </summary>
    private MarchEntryBaseParameters _marchEntryBaseParameters;

    private March CurrentMarch
    {
      get => _marchEntryBaseParameters.March;
      set => _marchEntryBaseParameters.March = value;
    }

    protected override void Awake()
    {
      _marchSystem = Systems.Get<MarchSystem>();
      _allianceSystem = Systems.Get<AllianceSystem>();

      base.Awake();
    }

    protected override IPromise InitializeData()
    {
      UpdateMarchServer();

      _marchEntryBaseParameters = new MarchEntryBaseParameters { Action = OnEntryClick };

      return Promise.Resolved();
    }

    public override void OnInitialized()
    {
      UpdateMarch(Model.March);
    }

    protected override void AddListeners()
    {
      this.Listeners().Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent)
               .Add<ServerAllianceRallyWarningUpdateEvent>(OnServerAllianceRallyWarningUpdateEvent);
    }

    protected override void RemoveListeners()
    {
      this.Listeners().RemoveAll();
    }

    private long GetMarchRemainingTime(March march)
    {
      // Seconds left; a march with no duration data counts as 0, so it sorts ahead of rallies that
      // still have time left.
      return march.DurationData != null ? march.DurationData.SecondsDuration - march.DurationData.SecondsSinceStart : 0;
    }

    private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
    {
      var sortedJoinedRallies = _marchSystem.GetMarchesThatMatch(march => _marchSystem.IsRally(march) && _marchSystem.MarchHelper.IsMarchAllied(march));
      // Sorted ascending by remaining time, so index 0 is the rally that finishes soonest: with
      // 120 and 45 seconds left, the 45-second rally is shown.
      sortedJoinedRallies.Sort((rally1, rally2) => { return GetMarchRemainingTime(rally1).CompareTo(GetMarchRemainingTime(rally2)); });

      UpdateMarch(sortedJoinedRallies.Count > 0 ? sortedJoinedRallies[0] : null);
    }

    private void OnServerAllianceRallyWarningUpdateEvent(ServerAllianceRallyWarningUpdateEvent eventData)
    {
      UpdateMarch(eventData.March);
    }

    public override void Dispose()
    {
      Visible = true;
      Model.March = null;
      Model = null;

      base.Dispose();
    }

    protected override IPromise OnDataChanged()
    {
      return UpdateMarch(Model.March);
    }

    private void UpdateMarchServer()
    {
      EventsManager.SendEvent(new GetAllianceRallyWarningEvent());
    }

    private IPromise UpdateMarch(March march)
    {
      // The model and the entry parameters point at the same march, so the spawned entry shows the
      // march the banner tracks.
      Model.March = CurrentMarch = march;

      var marchEntry = MarchWidget.As<MarchEntryBase>();
      if (march == null)
      {
        Visible = false;
      }
      else
      {
        Visible = true;

        // The entry is spawned on the first non-null march only; later calls refresh it in place,
        // and the returned promise lets callers wait for the spawn.
        if (marchEntry == null)
        {
          return SpawnContentInLayout(MarchWidget, _marchEntryBaseParameters);
        }

        marchEntry.UpdateData(_marchEntryBaseParameters);
      }

      return Promise.Resolved();
    }

    private void OnEntryClick(March march)
    {
      if (march != null)
      {
        Player targetPlayer = Systems.Get<TrackerSystem>().Get<Player>(march.TargetPlayerId);

        // Rallies of our own alliance open the rally screen; otherwise, a non-allied march aimed
        // at an alliance member is handled as an attack to defend against.
        if (march.AllianceId == _allianceSystem.AllianceId && _marchSystem.IsRally(march))
        {
          EventsManager.SendEvent(new OpenRallyScreenEvent().Set(new RallyScreenParameters { March = march }));
        }
        else if (targetPlayer != null && targetPlayer.AllianceId == _allianceSystem.AllianceId && !_marchSystem.MarchHelper.IsMarchAllied(march))
        {
          // Reinforce target city
          if (march.TargetPlayerId != Systems.Get<AccountSystem>().PlayerId)
          {
            WorldMapObject ally = Systems.Get<WorldMapSystem>().GetObjectById(march.TargetWorldMapObjectId);
            _marchSystem.MarchSetupHelper.SetupMarch(MarchType.Reinforce, ally);
          }
          else
          {
            // Defending my own rally
            var buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            var embassyAsset = buildingSystem.Helper.EmbassyCharacteristicId;
            IBuildingWod embassyWOD = buildingSystem.GetAnyBuildingOfCharacteristic(embassyAsset.Id);
            bool shouldOpenEmbassy = embassyWOD != null && !buildingSystem.IsBuildingUnderConstructionByCharacteristicId(embassyAsset.Id);

            if (shouldOpenEmbassy)
            {
              int embassyIndex = buildingSystem.GetBuildingSlotWithMostUpgradedBuilding(embassyWOD.Id);
              EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(embassyIndex, null));
            }
            else
            {
              // Player doesn't have an embassy that is functional.
              EventsManager.SendEvent(new OpenGenericDialog(new GenericDialogParameters(_noEmbassyDialogue)));
            }
          }
        }
      }

      // This runs on every click, also for a null march and after any screen opened above.
      if (Model.Action != null)
      {
        Model.Action(march);
      }
    }
  }
}
