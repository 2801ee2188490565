/*
 * Requires at least one unit with a positive count for every march type except delivery and scout.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class MarchValidateUnits : MarchValidateStep {

        public override void Validate(MarchSetupModel model, Action<ValidateResult> result) {
            var validateResult = ValidateResult.Success;
            var marchSystem = Systems.Get<MarchSystem>();
            if (!marchSystem.IsDelivery(model.MarchType) &&
                !marchSystem.IsScout(model.MarchType)) {
                // The result starts at Incomplete, so an empty or all-zero unit map stays
                // Incomplete. The first positive count switches it to Success.
                validateResult = ValidateResult.Incomplete;
                foreach (var unit in model.Units.Values) {
                    if (unit > 0L) {
                        validateResult = ValidateResult.Success;
                        break;
                    }
                }
            }
            result(validateResult);
        }
    }
}
