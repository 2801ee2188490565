/*
 * Fails once the player's march count reaches the slot limit. For example, with 3 marches and 3
 * slots the check fails, and with 2 marches it passes.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class MarchValidateSlots : MarchValidateStep {

        public override void Validate(MarchSetupModel model, Action<ValidateResult> result) {
            var marchSystem = Systems.Get<MarchSystem>();
            result(marchSystem.GetPlayerMarches().Count < marchSystem.MarchHelper.GetMaxMarchSlots()
                ? ValidateResult.Success
                : ValidateResult.Fail);
        }
    }
}
