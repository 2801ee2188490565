/*
 * A master-branch release: a prerelease version that reports Master as its branch and has its
 * build number fixed at zero, so it reuses the major-then-minor comparison unchanged.
 */
namespace ElroRia.Millenium.Network.Utils
{
    public class MillenniumMasterVersion : MillenniumPrereleaseVersion
    {
        #region Overrides

        public override OriginaryBranch OriginaryBranch { get { return OriginaryBranch.Master; } }

        #endregion
        #region Ctors

        internal
            MillenniumMasterVersion
            (
                string name,
                int major,
                int minor,
                int bugfix
            )
            : base( name, major, minor, bugfix, 0 )
        {
        }

        #endregion
    }
}
