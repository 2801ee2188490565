/*
 * Builds the item list for a vein loot report mail the first time it is read. The list holds at
 * most one entry: the consumable named by the mail's WodId, with its amount formatted for display.
 * The result is cached in _items.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail.Widgets;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail
{
    public sealed class MaiVeinLootReportData : MailReportData
    {
        private List<object> _items;

        public MaiVeinLootReportData(ReportMail mailData) : base(mailData)
        {
        }

        /// <summary>
        /// List of <see cref="MailDetailsItemListEntryParameters"/>
        /// </summary>
        /// <returns>Items list</returns>
        public override List<object> ItemsList
        {
            get
            {
                // The list is built once per instance. If the consumable lookup fails, the list
                // stays empty and the lookup is not retried, because _items is no longer null.
                if (_items == null)
                {
                    _items = new List<object>();
                    var consumablesSystem = Systems.Get<ConsumablesSystem>();
                    var localizationSystem = Systems.Get<LocalizationSystem>();

                    var item = consumablesSystem.GetConsumableByWod(ShortData.WodId);
                    if (item != null)
                    {
                        var displayAmount = localizationSystem.Number(ShortData.Amount, 0);
                        _items.Add(new MailDetailsItemListEntryParameters().Set(ShortData.WodId,
                            ShortData.Amount, displayAmount, string.Empty));
                    }
                }

                return _items;
            }
        }
    }
}
