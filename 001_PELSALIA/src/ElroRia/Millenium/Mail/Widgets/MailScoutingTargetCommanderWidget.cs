/*
 * Shows the target commander block of a scouting report. It starts two spawns together: the target
 * entry, which receives this widget's whole parameters object including HeroModule, and the header
 * label with its serialized parameters. It resolves when both spawns have.
 */
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Mail;
#pragma warning disable 0649
using UnityEngine;
#pragma warning restore 0649

namespace ElroRia.Millenium.Mail.Widgets
{
  public class MailScoutingCommanderParameters : WidgetParameters
  {
    public HeroModule HeroModule;
  }

  public sealed class MailScoutingTargetCommanderWidget : Widget<MailScoutingCommanderParameters>
  {
#pragma warning disable 0649
    [SlotConstrain(typeof(MailScoutingTargetEntry))]
    [SerializeField] SlotContent TargetEntry;
    [SlotConstrain(typeof(LabelWidget))]
    [SerializeField] LabelSlotContent Header;
#pragma warning restore 0649

    protected override IPromise InitializeData()
    {
      return Promise.All(
        SpawnContentInLayout(TargetEntry, Model),
        SpawnContentInLayout(Header, Header.Parameters)
      );
    }
  }
}
