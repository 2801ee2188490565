namespace Core.Payment
{
    /// <summary>
    /// A product of the store as the payment service lists it: its store identifier, its shop
    /// data (price and currency) and the custom data that travels with its purchase to the server.
    /// </summary>
    public interface IGamePaymentPackage
    {
        string ProductIdentifier { get; }

        PaymentShopData ShopData { get; }

        string CustomData { get; set; }
    }
}
