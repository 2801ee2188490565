/*
 * Carries the shared march setup model into a commander entry.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MarchCommanderEntryParameters : WidgetParameters
    {
        public MarchSetupModel MarchSetupModel;
    }
}
