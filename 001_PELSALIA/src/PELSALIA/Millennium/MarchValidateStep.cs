/*
 * Base class for the march setup checks, which override its empty Validate.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium  {
    public class MarchValidateStep : ValidateStep<MarchSetupModel> {

        public override void Validate(MarchSetupModel model, Action<ValidateResult> result) {
        }
    }
}
