/*
 * Parses a version string into one of the version types, choosing by how many dot-separated parts
 * it has: two for develop, three for master, five for prerelease. Anything that does not fit or
 * parse becomes a custom version holding the raw text, so every path returns a new version object
 * and never null.
 */
namespace ElroRia.Millenium.Network.Utils
{
    public static class MillenniumVersionFactory
    {
        #region Constants

        private const char SEPARATOR = '.';

        #endregion

        #region Public API

        public static IMillenniumVersion
        CreateVersion( string version )
        {
            // A null input cannot be split, so it gets a fixed placeholder name instead.
            if (version == null)
            {
                return new MillenniumCustomVersion( "Unknown(null)" );
            }

            // Examples: "develop.42" splits into two parts, "1.2.3" into three,
            // "prerelease.1.2.3.45" into five.
            string[] versionParts = version.Split( SEPARATOR );

            switch (versionParts.Length)
            {
                case 2:
                    return TryParseDevelopVersion( version, versionParts[0], versionParts[1] ); 
                case 3:
                    return TryParseMasterVersion( version, versionParts[0], versionParts[1], versionParts[2] );
                case 5:
                    return TryParsePrereleaseVersion( version, versionParts[0], versionParts[1], versionParts[2], versionParts[3], versionParts[4] );
                default:
                    return new MillenniumCustomVersion( version );
            }
        }

        #endregion

        #region Utils

        private static IMillenniumVersion
        TryParseMasterVersion( string version, string majorString, string minorString, string bugfixString )
        {
            int major;
            int minor;
            int bugfix;
            // All three parts must parse as integers; "1.2.x" stops at the bugfix part and becomes
            // custom.
            if (int.TryParse(majorString,  out major) &&
                int.TryParse(minorString,  out minor) &&
                int.TryParse(bugfixString, out bugfix))
            {
                return new MillenniumMasterVersion( version, major, minor, bugfix );
            }

            return new MillenniumCustomVersion( version );
        }

        private static IMillenniumVersion
        TryParseDevelopVersion( string version, string prefix, string buildString )
        {
            int build;

            // The prefix is lowered before comparing, so "Develop.42" is accepted with build 42,
            // while "1.2" fails here and becomes custom.
            if (MillenniumDevelopVersion.BRANCH_NAME.Equals( prefix.ToLowerInvariant() ) && 
                int.TryParse(buildString, out build))
            {
                return new MillenniumDevelopVersion( version, build );
            }

            return new MillenniumCustomVersion( version );
        }

        private static IMillenniumVersion
        TryParsePrereleaseVersion( string version, string prefix, string majorString, string minorString, string bugfixString, string buildString )
        {
            int major;
            int minor;
            int bugfix;
            int build;

            // The prefix must equal the prerelease branch name ignoring case and all four numbers
            // must parse; the full string, not the prefix, is kept as the name.
            if (MillenniumPrereleaseVersion.BRANCH_NAME.Equals( prefix.ToLowerInvariant() )  &&
                int.TryParse(majorString,  out major) &&
                int.TryParse(minorString,  out minor) &&
                int.TryParse(bugfixString, out bugfix) &&
                int.TryParse(buildString, out build))
            {
                return new MillenniumPrereleaseVersion( version, major, minor, bugfix, build );
            }
            
            return new MillenniumCustomVersion( version );
        }

        #endregion
    }
}
