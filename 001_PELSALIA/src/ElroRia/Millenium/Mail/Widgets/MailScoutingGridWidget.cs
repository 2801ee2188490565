/*
 * Shows a grid of scouting entries: InitializeData hands the untyped entry list to the grid slot,
 * then starts the base initialization and the grid spawn together, resolving when both have.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
#pragma warning disable 0649
using UnityEngine;
#pragma warning restore 0649

namespace ElroRia.Millenium.Mail.Widgets
{
  public class MailScoutingGridWidgetParameters : WidgetParameters
  {
    public List<object> Entries;
  }

  public sealed class MailScoutingGridWidget : ListEntry<MailScoutingGridWidgetParameters>
  {
#pragma warning disable 0649
    [SlotConstrain(typeof(EntryGrid))]
    [SerializeField] EntryGridSlotContent Grid;
#pragma warning restore 0649

    protected override IPromise InitializeData()
    {
      Grid.Parameters.EntriesParameters = Model.Entries;
      return Promise.All(
        base.InitializeData(),
        SpawnContentInLayout(Grid, Grid.Parameters)
      );
    }
  }
}
