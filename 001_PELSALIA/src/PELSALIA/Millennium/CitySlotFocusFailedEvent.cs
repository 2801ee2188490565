/*
 * Event with no data, signalling that focusing a city slot did not succeed.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class CitySlotFocusFailedEvent : GameEvent
    {
    }
}
