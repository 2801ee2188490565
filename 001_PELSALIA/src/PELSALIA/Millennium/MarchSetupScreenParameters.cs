/*
 * Holds the march setup model that the march setup screen is opened with; Set stores it and
 * returns this for chaining.
 */
using ElroRia.Moonshots.Shared;


namespace PELSALIA.Millennium
{
    public class MarchSetupScreenParameters : ScreenParameters
    {
        public MarchSetupScreenParameters() { }

        public MarchSetupModel MarchSetupModel { get; set; }

        public MarchSetupScreenParameters Set(MarchSetupModel marchSetupModel)
        {
            MarchSetupModel = marchSetupModel;
            return this;
        }
    }
}
