namespace Core.Payment
{
    /// <summary>
    /// The store's price of a product: the price text shown to the player and its currency code.
    /// </summary>
    public class PaymentShopData
    {
        public PaymentShopData(string priceAsString, string currency)
        {
            PriceAsString = priceAsString;
            Currency = currency;
        }

        public string PriceAsString { get; private set; }

        public string Currency { get; private set; }
    }
}
