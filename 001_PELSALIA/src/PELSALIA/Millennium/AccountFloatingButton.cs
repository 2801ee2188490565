/*
 * Floating HUD button that hides itself once an EmailConfirmedEvent arrives. Its listener is added
 * before the base listeners, and RemoveAll clears every listener on this object before the base
 * removal.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class AccountFloatingButton : HudFloatingActionButtonDefault {
        protected override void AddListeners()  {
            this.Listeners().Add<EmailConfirmedEvent>(OnEmailConfirmedEvent);
            
            base.AddListeners();
        }

        protected override void RemoveListeners()  {
            this.Listeners().RemoveAll();
            
            base.RemoveListeners();
        }

        private void OnEmailConfirmedEvent(EmailConfirmedEvent eventData) {
            Visible = false;
        }
    }
}
