/*
 * The two music tracks, peace and battle, with implicit values zero and one.
 */
namespace PELSALIA.Millennium
{
    public enum MusicTrack
    {
        Peace,
        Battle
    }
}
