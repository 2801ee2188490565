/*
 * Event carrying a list of system mail headers; Set stores the given list reference and returns
 * this same event so it can be built and sent in one expression.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Mail;


namespace ElroRia.Millenium.Network.Events
{
    public class ServerMailSystemUpdatedEvent : GameEvent 
    {
        public List<SystemMailHeader> Mails;

        public ServerMailSystemUpdatedEvent Set(List<SystemMailHeader> mails)
        {
            Mails = mails;
            return this;
        }
    }
}
