/*
 * Packages an error code for an error dialog, with either formatting arguments or a callback to
 * run on error. Each constructor sets every field it uses once.
 */
#region Usings
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;
using System;
#endregion

namespace ElroRia.Millenium.UI.Events.Dialog
{

    public class OpenErrorDialog : WidgetEvent
    {
        #region Constructors

        public OpenErrorDialog(ErrorCodes code, params object[] args)
        {
            this.Code = code;
            this.Args = args;
        }

        public OpenErrorDialog(ErrorCodes code, Action onError)
        {
            this.Code = code;
            // Args is set to an empty array rather than left null, so readers can iterate it
            // directly.
            this.Args = new object[0];
            this.OnError = onError;
        }

        #endregion
        #region Properties

        public ErrorCodes Code;
        public object[] Args;

        public Action OnError { get; private set; }
        #endregion
    }
}
