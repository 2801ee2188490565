/*
 * A version with a name, a branch and four numeric parts; CompareWith returns one of the four
 * VersionComparison outcomes against another version.
 */
namespace ElroRia.Millenium.Network.Utils
{
    public interface IMillenniumVersion
    {
        string Name { get; }

        OriginaryBranch OriginaryBranch { get; }

        int Major { get; }

        int Minor { get; }

        int Bugfix { get; }

        int BuildNumber { get; }

        VersionComparison CompareWith(IMillenniumVersion other);
    }
}
