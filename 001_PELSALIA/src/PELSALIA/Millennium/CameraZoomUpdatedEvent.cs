/*
 * Signal-only event with no members beyond its GameEvent base.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class CameraZoomUpdatedEvent : GameEvent
    {
    }
}
