/*
 * Represents a version known only by its name: the numeric parts all read as zero and the branch
 * as unknown, so comparing it with any other version comes down to comparing the two names.
 */
namespace ElroRia.Millenium.Network.Utils
{
    public class MillenniumCustomVersion : IMillenniumVersion
    {
        /// <summary>
        /// Internal, so only code in the same assembly can create one; the name is stored as given.
        /// </summary>
        internal MillenniumCustomVersion(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public OriginaryBranch OriginaryBranch
        {
            get
            {
                return OriginaryBranch.Unknown;
            }
        }

        public int Major
        {
            get
            {
                return 0;
            }
        }

        public int Minor
        {
            get
            {
                return 0;
            }
        }

        public int Bugfix
        {
            get
            {
                return 0;
            }
        }

        public int BuildNumber
        {
            get
            {
                return 0;
            }
        }

        public VersionComparison CompareWith(IMillenniumVersion other)
        {
            // Both names are lowered with the invariant culture first, so "Beta" and "beta"
            // compare as equal.
            return VersionComparisonUtils.FromStringComparison(Name.ToLowerInvariant(), other.Name.ToLowerInvariant());
        }
    }
}
