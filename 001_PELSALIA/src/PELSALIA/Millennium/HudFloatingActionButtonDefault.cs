/*
 * Closes the generic default floating button over FloatingActionButtonDefaultParameters.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class HudFloatingActionButtonDefault : HudFloatingActionButtonDefaultBase<FloatingActionButtonDefaultParameters> { }
}
