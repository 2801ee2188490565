/*
 * Game event that carries ScoreToAdd for the event whose characteristics record id is
 * EventCharacteristicWodId.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
public class AddEventScoreCheatEvent : GameEvent
{
    #region properties
    public int EventCharacteristicWodId;
    public long ScoreToAdd;
    #endregion properties
}
}
