/*
 * Describes a chat connection where Connect and EnterChannel return promises that settle later,
 * while leaving a channel, sending and disconnecting return nothing. Each event has a Set method
 * taking one callback and a Clear method taking none, so Clear cannot remove one chosen callback
 * among several. ActiveUsersPerChannel maps each channel name to a list of user strings.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Chat
{
    public interface IChatConnection
    {
        bool IsConnected { get; }

        Dictionary<string, List<string>> ActiveUsersPerChannel { get; }
        IPromise Connect(string login, string password, string nickname);
        void Disconnect();
        void Dispose();
        IPromise EnterChannel(string channel, string password);
        void LeaveChannel(string channel);
        void SendMessage(string channel, string message);
        void SetOnMessageReceivedListener(Action<ChatMessage> callback);
        void ClearOnMessageReceivedListener();
        void SetOnConnectedListener(Action callback);
        void ClearOnConnectedListener();
        void SetOnDisconnectedListener(Action listener);
        void ClearOnDisconnectedListener();
        void SetOnPresenceListener(Action listener);
        void ClearOnPresenceListener();
        void SetOnAuthErrorListener(Action listener);
        void ClearOnAuthErrorListener();
    }
}
