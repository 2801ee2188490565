/*
 * Model for a shop details dialog. It holds three action callbacks, a title, price and HC amount
 * text, offer contents, highlighted items, action bar parameters and a flag for the vault upgraded
 * entry. The fluent Set overloads each fill one part and return the same instance, so calls can be
 * chained.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Payment;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class HcShopDetailsDialogParameters : IDialogParameters, IWidgetModel
    {
        public HcShopDetailsDialogParameters()
        {
        }

        /// <summary>
        /// The three callbacks are publicly settable and are not touched by any Set method.
        /// </summary>
        public System.Action Affirmative { get; set; }

        public System.Action Secondary { get; set; }

        public System.Action Negative { get; set; }

        public LocalizationKey Title { get; private set; }

        public string Price { get; private set; }
        public string HcAmount { get; private set; }
        public List<Quantity> Contents { get; private set; }

        public List<int> HighlightItems { get; set; }

        public DialogActionBarParameters DialogActionBarParameters { get; private set; }
        
        public bool ShouldShowVaultUpgradedEntry { get; set; }

        /// <summary>
        /// Fills only contents, HC amount and price. Title and action bar parameters need their own
        /// Set calls.
        /// </summary>
        public HcShopDetailsDialogParameters Set(Offer offer)
        {
            Contents = offer.ContentList;
            HcAmount = offer.BasicHCAmount.ToQuantityString();
            // Price text comes from the payments system, the same source the shop list entries
            // use.
            Price = Systems.Get<MillenniumPaymentsSystem>().GetPriceAsString(offer);

            return this;
        }

        public HcShopDetailsDialogParameters Set(DialogActionBarParameters dialogActionBarParameters)
        {
            DialogActionBarParameters = dialogActionBarParameters;

            return this;
        }

        public HcShopDetailsDialogParameters Set(LocalizationKey title)
        {
            Title = title;

            return this;
        }
        
        public HcShopDetailsDialogParameters SetShouldShowVaultUpgradedEntry(bool shouldShowVaultUpgradedEntry)
        {
            ShouldShowVaultUpgradedEntry = shouldShowVaultUpgradedEntry;

            return this;
        }
    }
}
