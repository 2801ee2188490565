/*
 * Wraps a crafting report whose details are an Equipment: the Equipment property exposes Details,
 * and the Go To button opens the crafting system's equipment inventory for that item.
 */
using System;

using Com.Elroria.Millennium.Protobuf.Equipment;
using Com.Elroria.Millennium.Protobuf.Mail;

using PELSALIA.Millennium.Crafting;

using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail {

    public sealed class MailCraftingReportData : MailReportData<Equipment> {
        public MailCraftingReportData(ReportMail mailData, Category category) : base(mailData, category) {
            // The action is set here, before any details are received. It reads Equipment only
            // when it is invoked.
            this.GoToEventAction = OnGoToInventory;
        }

        void OnGoToInventory(MailData mailData) {
            CraftingSystem craftingSystem = Systems.Get<CraftingSystem>();
            craftingSystem.ShowEquipmentInventory(Equipment);
        }

        #region Implementation of IMailReportData

        public override Equipment Equipment {
            get { return Details; }
        }

        public override Action<MailData> GoToEventAction { get; protected set; }

        #endregion
    }
}
