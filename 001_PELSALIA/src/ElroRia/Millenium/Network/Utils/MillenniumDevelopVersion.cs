/*
 * Represents a develop-branch version, where only the build number orders versions; major, minor
 * and bugfix always read zero. Instances come from the version factory, so the constructor stays
 * internal.
 */
namespace ElroRia.Millenium.Network.Utils
{
    public class MillenniumDevelopVersion : IMillenniumVersion
    {
        #region Constants

        public const string BRANCH_NAME = "develop";

        #endregion

        #region IMillenniumVersion Implementation and Members

        public string Name { get; private set; }
        public OriginaryBranch OriginaryBranch { get { return OriginaryBranch.Develop; }}
        public int Major { get { return 0; } }
        public int Minor { get { return 0; } }
        public int Bugfix { get { return 0; } }
        public int BuildNumber { get; private set; }

        /// <summary>
        /// Two develop versions compare by build number, e.g. build 12 against 15 gives
        /// MatchButOlder; against any other branch only case-insensitive name equality counts,
        /// giving Match or DoesNotMatch.
        /// </summary>
        public VersionComparison CompareWith( IMillenniumVersion other )
        {
            if (other.OriginaryBranch == this.OriginaryBranch)
            {
                return VersionComparisonUtils.FromIntComparison( this.BuildNumber, other.BuildNumber );
            }

            return VersionComparisonUtils.FromStringComparison( this.Name.ToLowerInvariant(), other.Name.ToLowerInvariant() );
        }

        #endregion

        #region Ctors

        internal 
        MillenniumDevelopVersion
        (
            string name,
            int buildNumber
        )
        {
            this.Name = name;
            this.BuildNumber = buildNumber;
        }

        #endregion
    }
}
