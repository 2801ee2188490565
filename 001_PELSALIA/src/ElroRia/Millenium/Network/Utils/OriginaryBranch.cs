/*
 * Source branch of a build; Unknown is 0, the default.
 */
namespace ElroRia.Millenium.Network.Utils
{
    public enum OriginaryBranch
    {
        Unknown = 0x0,
        Master = 0x1,
        Prerelease = 0x2,
        Develop = 0x3,
    }
}
