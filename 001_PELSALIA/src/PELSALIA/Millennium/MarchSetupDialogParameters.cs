/*
 * Dialog parameters that carry the march setup model; Set stores the model and returns the same
 * instance so that calls can be chained.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MarchSetupDialogParameters : DialogParameters
    {
        public MarchSetupModel MarchSetupModel;
        
        public MarchSetupDialogParameters Set(MarchSetupModel marchSetupModel)
        {
            this.MarchSetupModel = marchSetupModel;
            return this;
        }
    }
}
