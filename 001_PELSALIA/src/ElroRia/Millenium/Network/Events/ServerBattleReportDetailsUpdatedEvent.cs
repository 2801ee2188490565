using ElroRia.Millenium.Mail;

namespace ElroRia.Millenium.Network.Events
{
    /// <summary>
    ///     An event that is dispatched as a response to an request command to update a battle report mail's details.
    /// </summary>
    public sealed class ServerBattleReportDetailsUpdatedEvent : ServerMailDetailsUpdatedEvent
    {
        public Com.Elroria.Millennium.Protobuf.Military.BattleUpdateNotice Details { get; private set; }
        
        /// <summary>
        /// The base Set(mail) runs first, so the mail data is stored before the battle details.
        /// </summary>
        public ServerBattleReportDetailsUpdatedEvent Set(Com.Elroria.Millennium.Protobuf.Military.BattleUpdateNotice data, MailData mail)
        {
            Set(mail);
            Details = data;
            return this;
        }
    }
}
