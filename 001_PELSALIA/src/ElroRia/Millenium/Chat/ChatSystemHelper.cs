using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.Chat
{
    /// <summary>
    /// The scene's part of the chat: each login to the game server (the first and every one after
    /// a lost connection, which logs the chat out) asks the chat system to log in.
    /// </summary>
    public class ChatSystemHelper : MonoBehaviour
    {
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
            EventsManager.SendEvent(new ChatDoLoginEvent());
        }
    }
}
