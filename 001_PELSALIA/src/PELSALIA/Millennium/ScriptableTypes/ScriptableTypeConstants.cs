/*
 * Holds the shared menu path prefix, ending in a slash, for scriptable types.
 */
namespace PELSALIA.Millennium.ScriptableTypes
{
    public static class ScriptableTypeConstants
    {
        internal const string MENU_PATH = "ScriptableObjects/ScriptableTypes/";
    }
}
