/*
 * Serializable slot content that carries MailDataParameters, so a slot can be filled with a
 * mail-data widget.
 */
using System;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Widgets
{
    [Serializable]
    public class MailDataSlotContent : SlotContent
    {
        public MailDataParameters Parameters;
    }
}
