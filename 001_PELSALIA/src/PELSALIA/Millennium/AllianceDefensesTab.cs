/*
 * Lists hostile rallies aimed at members of the player's own alliance and lets the player respond
 * to each one. Awake caches the tracker and alliance systems and wires the entry button to
 * OnJoinClicked. The first load and each later refresh send GetAllianceIncomingAttacksEvent, and
 * ShouldShowMarch filters the marches that come back. For a rally on another member, the join
 * button opens the reinforce dialog; for a rally on the player, it opens the embassy screen or a
 * no-embassy dialog.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Buildings.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
  public class AllianceDefensesTab : MarchTab
  {
    [SerializeField]
    private MarchEntryExpandingParameters _defaultParameters;

    [SerializeField]
    private GenericDialogData _noEmbassyDialogue;

    [SerializeField]
    private AssetReference _reinforceDialog;

    private TrackerSystem _trackerSystem;
    private AllianceSystem _allianceSystem;
    /// <summary>
    /// Target player IDs of the marches that ShouldShowMarch accepts; it is cleared whenever
    /// marches update and on Dispose.
    /// </summary>
    private HashSet<long> _players = new HashSet<long>();

    protected override void Awake()
    {
      _trackerSystem = Systems.Get<TrackerSystem>();
      _allianceSystem = Systems.Get<AllianceSystem>();

      // The handler is set before base.Awake runs, so the entry parameters hold it from the start.
      _defaultParameters.MarchButtonAction = OnJoinClicked;

      base.Awake();
    }

    protected override IPromise InitializeData()
    {
      UpdateDefenses();

      return base.InitializeData();
    }

    protected override void AddListeners()
    {
      this.Listeners().Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent);

      base.AddListeners();
    }

    private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
    {
      _players.Clear();
    }

    private void UpdateDefenses()
    {
      EventsManager.SendEvent(new GetAllianceIncomingAttacksEvent());
    }

    protected override MarchEntryParameters GetDefaultEntryParameters()
    {
      return _defaultParameters;
    }

    protected override bool ShouldShowMarch(March march)
    {
      Player player = _trackerSystem.Get<Player>(march.TargetPlayerId);
      // A march is accepted only when its target is a tracked player in our alliance, the march is
      // not allied, and it is a rally; an untracked target gives null and is rejected.
      if (player != null && player.AllianceId == _allianceSystem.AllianceId && !MarchSystem.MarchHelper.IsMarchAllied(march) && MarchSystem.IsRally(march))
      {
        if (!_players.Contains(march.TargetPlayerId))
        {
          _players.Add(march.TargetPlayerId);
        }

        return true;
      }

      return false;
    }

    private void OnJoinClicked(March march)
    {
      // Another member's city gets a reinforce dialog aimed at its world map object; the player's
      // own city goes to the embassy instead.
      if (march.TargetPlayerId != Systems.Get<AccountSystem>().PlayerId)
      {
        var parameters = new ReinforceDialogParameters().Set(march.TargetWorldMapObjectId, MarchType.Reinforce);
        EventsManager.SendEvent(new OpenDialog().Set(_reinforceDialog.AssetName, parameters, false));
      }
      else
      {
        // Defending my own rally
        var buildingSystem = Systems.Get<MillenniumBuildingSystem>();
        var embassyAsset = buildingSystem.Helper.EmbassyCharacteristicId;
        IBuildingWod embassyWOD = buildingSystem.GetAnyBuildingOfCharacteristic(embassyAsset.Id);
        // An embassy under construction counts as unusable, so the no-embassy dialog shows even
        // though the building exists.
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

    protected override void UpdateMarches()
    {
      UpdateDefenses();
    }

    public override void Dispose()
    {
      _players.Clear();

      base.Dispose();
    }
  }
}
