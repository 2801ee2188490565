/*
 * Two season kinds; Regional comes first, so it is the default.
 */
namespace PELSALIA.Millennium
{
    public enum MtfSeasonType
    {
        Regional,
        Alliance
    }
}
