/*
 * Offer tile that adds nothing to HCShopOffer's behaviour.
 */
namespace PELSALIA.Millennium
{
    public class HCShopPack : HCShopOffer
    {

    }
}
