/*
 * Names the actions paid with hard currency, with values 0 to 10 and no gaps; None, 0, is the
 * default of an unset field.
 */
namespace ElroRia.Millenium.GameResources
{
    public enum HardCurrencyActionType
    {
        None = 0x0,
        BuyAndUseConsumable = 0x1,
        BuyConsumable = 0x2,
        CompleteProcess = 0x3,
        BuildNow = 0x4,
        HealNow = 0x5,
        TrainNow = 0x6,
        ManufactureNow = 0x7,
        ResearchNow = 0x8,
        Scan = 0x9,
        UpgradeNow = 0xA,
    }
}
