/*
 * Three-state value where True is 0, so a default Ternary reads True.
 */
namespace PELSALIA.MoonshotsShared
{
    public enum Ternary
    {
        True    = 0,
        False   = 1,
        Default = 2
    }
}
