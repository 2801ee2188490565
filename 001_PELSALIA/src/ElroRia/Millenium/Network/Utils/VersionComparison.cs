/*
 * Version comparison outcomes; MatchButOlder is 0, so an unset result reads as an older match.
 */
namespace ElroRia.Millenium.Network.Utils
{
    public enum VersionComparison
    {
        MatchButOlder = 0x0,
        Match = 0x1,
        MatchButNewer = 0x2,
        DoesNotMatch = 0x3,
    }
}
