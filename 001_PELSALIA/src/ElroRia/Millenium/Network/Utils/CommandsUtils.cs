/*
 * Turns a server error message into a UI event asking for an error dialog, passing on only the
 * error's code plus any extra arguments.
 */
using ElroRia.Millenium.Network.Utils;
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Millenium.UI.Events.Dialog;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Network.Utils
{
    public static class CommandsUtils
    {
        public static void OpenErrorDialog(ErrorMessage error, params object[] args)
        {
            EventsManager.SendEvent(new OpenErrorDialog(error.Code, args));
        }
    }
}
