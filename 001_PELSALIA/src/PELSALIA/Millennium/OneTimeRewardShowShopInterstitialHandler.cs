/*
 * A trigger handler whose only effect is sending ShowShopInterstitialEvent when the dialog is
 * confirmed; declining does nothing, and the dialog parameters are left as they are.
 */
namespace PELSALIA.Millennium {
  using ElroRia.Moonshots.Shared;

  public class OneTimeRewardShowShopInterstitialHandler : UnityEngine.MonoBehaviour, IOneTimeRewardTriggerHandler {
    [UnityEngine.SerializeField] string _trigger;

    public string Trigger {
      get {
        return _trigger;
      }
    }

    public void OnAffirmativePressed(OneTimeRewardDialogParameters parameters) {
      EventsManager.SendEvent<ShowShopInterstitialEvent>();
    }

    public void OnNegativePressed(OneTimeRewardDialogParameters model) { }

    public void UpdateCustomEntries(ref OneTimeRewardDialogParameters parameters, ElroRia.Millenium.Network.Events.ServerOneTimeRewardGrantedEvent eventData) { }
  }
}
