/*
 * Re-sends the language setting to the server at login and again on each later language change, so
 * the server hears about changes only after a session exists.
 */
using ElroRia.Millennium;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Handlers
{
    public class LocalizationNetworkHandler : NetworkHandler
    {
        private bool _loginHappened;

        public override void AddListeners()
        {
            this.Listeners()
                .Add<LanguageChangedEvent>(OnLanguageChangedEvent)
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent);
        }

        public override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            _loginHappened = true;
            SendCommand(new ChangeLanguageCommand());
        }
        
        private void OnLanguageChangedEvent(LanguageChangedEvent eventData)
        {
            // Language changes before login send nothing, because the login handler sends a
            // ChangeLanguageCommand anyway; once set, the flag stays true for this component's
            // life.
            if (_loginHappened)
            {
                SendCommand(new ChangeLanguageCommand());
            }
        }
    }
}
