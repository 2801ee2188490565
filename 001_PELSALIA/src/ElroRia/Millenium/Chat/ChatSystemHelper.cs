using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.Chat
{
    /// <summary>
    /// The scene's part of the chat: after each login to the game server (the first and every one
    /// after a lost connection, which logs the chat out) it asks the chat system to log in, once
    /// the player's base is known, since the chat enters the channel of the base's region.
    /// </summary>
    public class ChatSystemHelper : MonoBehaviour
    {
        private bool _loginPending;

        private void Awake()
        {
            this.Listeners().Add<LoginSuccessEvent>(OnLoginSuccessEvent);
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            _loginPending = true;
        }

        private void Update()
        {
            if (_loginPending && Systems.Get<WorldMapSystem>().IsPlayerAbleToAccessWorldmap)
            {
                _loginPending = false;
                EventsManager.SendEvent(new ChatDoLoginEvent());
            }
        }
    }
}
