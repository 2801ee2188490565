/*
 * A dialog header variant whose icon shows the player's alliance symbol, which AllianceSystem
 * supplies by the symbol's WodId. The icon is set before base initialization runs. It is set again
 * on every AllianceUpdatedEvent, through the listener added in AddListeners and removed in
 * RemoveListeners.
 */
namespace PELSALIA.Millennium {
  using ElroRia.Moonshots.Shared;
  using ElroRia.Millenium.Alliance;
  
  public class OneTimeRewardJoinAllianceDialogHeader : OneTimeRewardDialogHeader {
    public override void OnInitialized() {
      UpdateHeaderIcon();
      base.OnInitialized();
    }

    protected override void AddListeners() {
      this.Listeners().Add<AllianceUpdatedEvent>(OnAllianceUpdatedEvent);
      base.AddListeners();
    }

    protected override void RemoveListeners() {
      base.RemoveListeners();
      this.Listeners().RemoveAll();
    }

    void OnAllianceUpdatedEvent(AllianceUpdatedEvent eventData) {
      UpdateHeaderIcon();
    }
    
    void UpdateHeaderIcon() {
      AllianceSystem allianceSystem = Systems.Get<AllianceSystem>();
      int symbolWodId = allianceSystem.PlayerAlliance.AllianceSymbolWodId;

      HeaderIcon.As<ImageWidget>().SetSprite(allianceSystem.GetSymbolSpriteById(symbolWodId));
    }
  }
}
