/*
 * Asset holding chat connection settings. CreateRoomJid joins channel, RoomJitSuffix and
 * XmppDomain with no separator, so channel "a", suffix "b" and domain "c" give "abc".
 */
using Matrix;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Chat
{
    [CreateAssetMenu(fileName = "ChatConfig", menuName = "ScriptableObjects/ChatConfig")]
    public class ChatConfig : ScriptableObject, IPrepareAssetCallbackReceiver
    {
        public string LicenseKey;
        public string XmppDomain;
        public string HostName;
        public string RoomJitSuffix;
        public int Port = 5222;
        public bool Reconnect;
        public int ReconnectInterval = 5000;
        public int NumHistoryEntries = 15;
        public bool Debug;

        public Jid CreateRoomJid(string channel)
        {
            return new Jid(channel + RoomJitSuffix + XmppDomain);
        }

        public bool OnPrepareAsset()
        {
            // Asset preparation needs no work here and reports success.
            return true;
        }
    }
}
