using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    // Avoid behaviours become trashed in some special conditions, seems to be a bug in the BD asset.
    // Annoying but necessary ;( 
    public class ResetGuidanceSystemEvent : GameEvent
    {
    }
}
