/*
 * Tab listing the active rallies started by the player's alliance. Rally data is fetched by
 * sending GetAllianceRalliesEvent on load, on each refresh, and whenever a displayed rally lacks
 * army data. RequestRallies throttles all of these sends, and clicking a rally opens the rally
 * screen.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
  public class RallyTab : MarchTab
  {
    private const double MAX_REQUEST_RALLIES_FREQUENCY = 5;

    [SerializeField]
    private MarchEntryBaseParameters _defaultParameters;

    private AllianceSystem _allianceSystem;
    /// <summary>
    /// Time of the last request sent, compared against TimestampUtil.CurrentTime.
    /// </summary>
    private double _requestRalliesTime;

    protected override void Awake()
    {
      _allianceSystem = Systems.Get<AllianceSystem>();

      base.Awake();
    }

    protected override IPromise InitializeData()
    {
      RequestRallies();

      return base.InitializeData();
    }

    private void RequestRallies()
    {
      // The request is skipped when the player has no alliance (ID 0) or when 5 units of
      // TimestampUtil.CurrentTime or fewer have passed; for example, a last request at 100 blocks
      // further calls until the time passes 105.
      if (_allianceSystem.AllianceId != 0 && TimestampUtil.CurrentTime - _requestRalliesTime > MAX_REQUEST_RALLIES_FREQUENCY)
      {
        _requestRalliesTime = TimestampUtil.CurrentTime;
        EventsManager.SendEvent(new GetAllianceRalliesEvent().Set(_allianceSystem.AllianceId));
      }
    }

    protected override MarchEntryParameters GetDefaultEntryParameters()
    {
      return _defaultParameters;
    }

    protected override bool ShouldShowMarch(March march)
    {
      // A march joining a rally (aimed at that march) is one of its participants, not a rally.
      return march.AllianceId == _allianceSystem.AllianceId && MarchSystem.IsRally(march) && march.TargetMarchId == 0 && !MarchSystem.IsMarchReturning(march);
    }

    protected override void OnMarchClicked(March march)
    {
      EventsManager.SendEvent(new OpenRallyScreenEvent().Set(new RallyScreenParameters { March = march }));
    }

    protected override void UpdateMarches()
    {
      RequestRallies();
    }

    protected override void OnDisplayedMarchesChanged(List<March> marches)
    {
      var shouldUpdateRallyData = false;
      // Stops at the first displayed march that is missing private data or its army; one such
      // march is enough to trigger the throttled request.
      for (var i = 0; i < marches.Count && !shouldUpdateRallyData; i++)
      {
        var march = marches[i];
        if (march.MarchData.PrivateData == null || march.MarchData.PrivateData.Army == null)
        {
          shouldUpdateRallyData = true;
        }
      }

      if (shouldUpdateRallyData)
      {
        RequestRallies();
      }

      base.OnDisplayedMarchesChanged(marches);
    }
  }
}
