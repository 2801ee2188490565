/*
 * Model for an offer tile: the protobuf offer plus its display strings for price and hard-currency
 * amount, the content quantities and the WodIds to highlight. Set fills these in one call and
 * returns the same instance so calls can be chained. The three action properties and ShowTitle are
 * not touched by Set and are assigned separately.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class HCShopOfferParameters : IDialogParameters, IWidgetModel
    {
        public Action Affirmative { get; set; }
        public Action Secondary { get; set; }
        public Action Negative { get; set; }

        public Com.Elroria.Millennium.Protobuf.Payment.Offer Offer;

        public string PackageId;

        public string OfferId;
        public string Price;
        public string HCAmount;
        public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> Contents = default;
        public List<int> HighlightItems = default;
        /// <summary>
        /// HCShopSale reads this to decide whether to spawn the ribbon and which slot the timer
        /// goes into.
        /// </summary>
        public bool ShowTitle = true;

        public HCShopOfferParameters Set(Com.Elroria.Millennium.Protobuf.Payment.Offer offer,
            string packageId,
            string offerId,
            string price,
            string hcAmount,
            List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> contents,
            List<int> highlightItems)
        {
            Offer = offer;
            PackageId = packageId;
            OfferId = offerId;
            Price = price;
            HCAmount = hcAmount;
            Contents = contents;
            HighlightItems = highlightItems;
            return this;
        }
    }
}
