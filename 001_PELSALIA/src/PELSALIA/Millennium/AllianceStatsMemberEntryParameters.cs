/*
 * Holds a member's name and might value for one stats row. Set fills both and returns the same
 * instance so a row can be built inline.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Moonshots.Shared;

    public class AllianceStatsMemberEntryParameters : WidgetParameters
    {
        public string PlayerName { get; private set; }

        public long MightValue { get; private set; }

        public AllianceStatsMemberEntryParameters Set(string playerName, long mightvalue)
        {
            PlayerName = playerName;
            MightValue = mightvalue;
            return this;
        }
    }
}
