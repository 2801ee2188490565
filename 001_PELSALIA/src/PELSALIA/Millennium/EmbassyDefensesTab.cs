/*
 * Lists allied marches stationed at the player's own base and lets the player send each one away.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
  public class EmbassyDefensesTab : MarchTab
  {
    [SerializeField]
    private MarchEntryExpandingParameters _defaultParameters;

    protected override void Awake()
    {
      _defaultParameters.MarchButtonAction = OnKickClicked;

      base.Awake();
    }

    protected override MarchEntryParameters GetDefaultEntryParameters()
    {
      return _defaultParameters;
    }

    protected override bool ShouldShowMarch(March march)
    {
      // Allied marches aimed at our base show only while they are not returning, so defenders
      // already leaving drop out.
      return MarchSystem.MarchHelper.IsMarchAllied(march) && ((march.TargetWorldMapObjectId == Systems.Get<AccountSystem>().BaseId) && !MarchSystem.IsMarchReturning(march));
    }

    private void OnKickClicked(March march)
    {
      // Sends the base ID together with a one-element list holding this march's ID.
      EventsManager.SendEvent(new KickDefendingMarchesEvent().Set(Systems.Get<AccountSystem>().BaseId, new List<long> { march.MarchData.Id }));
    }
  }
}
