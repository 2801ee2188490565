/*
 * String constants for production kinds: None plus five resource IDs, each value equal to its
 * name. Being const, they can serve as switch case labels.
 */
namespace ElroRia.Moonshots.Millenium.Buildings.Metadata
{
    public static class ProductionType
    {
        public const string None = "None";

        public const string resource01 = "resource01";

        public const string resource02 = "resource02";

        public const string resource03 = "resource03";

        public const string resource04 = "resource04";

        public const string resource05 = "resource05";
    }
}
