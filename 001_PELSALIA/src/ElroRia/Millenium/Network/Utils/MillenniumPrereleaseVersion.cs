/*
 * Holds a prerelease version's parsed parts and compares it with other versions; the master
 * version derives from it and changes only the reported branch. Name keeps the full original
 * string, used when branches cannot be compared numerically.
 */
namespace ElroRia.Millenium.Network.Utils
{
    public class MillenniumPrereleaseVersion : IMillenniumVersion
    {
        #region Constants

        public const string BRANCH_NAME = "prerelease";

        #endregion

        #region IMillenniumVersion Implementation and Members

        public string Name { get; private set; }
        /// <summary>
        /// Virtual so the master subclass can report its own branch while sharing everything else.
        /// </summary>
        public virtual OriginaryBranch OriginaryBranch { get { return OriginaryBranch.Prerelease; } }
        public int Major { get; private set; }
        public int Minor { get; private set; }
        public int Bugfix { get; private set; }
        public int BuildNumber { get; private set; }

        /// <summary>
        /// The branch checked is the other version's: against prerelease or master, major decides
        /// first and minor only on a tie, e.g. 2.1 against 2.4 gives MatchButOlder; bugfix and
        /// build number take no part. Any other branch falls back to name equality.
        /// </summary>
        public VersionComparison CompareWith( IMillenniumVersion other )
        {
            if (other.OriginaryBranch == OriginaryBranch.Prerelease || other.OriginaryBranch == OriginaryBranch.Master)
            {
                VersionComparison majorComparisonResult = VersionComparisonUtils.FromIntComparison( this.Major, other.Major );
                if (majorComparisonResult != VersionComparison.Match)
                {
                    return majorComparisonResult;
                }

                return VersionComparisonUtils.FromIntComparison( this.Minor, other.Minor );
            }

            return VersionComparisonUtils.FromStringComparison( this.Name.ToLowerInvariant(), other.Name.ToLowerInvariant() );
        }

        #endregion

        #region Ctors

        internal
            MillenniumPrereleaseVersion
            (
                string name,
                int major,
                int minor,
                int bugfix,
                int buildNumber
            )
        {
            this.Name = name;
            this.Major = major;
            this.Minor = minor;
            this.Bugfix = bugfix;
            this.BuildNumber = buildNumber;
        }

        #endregion
    }
}
