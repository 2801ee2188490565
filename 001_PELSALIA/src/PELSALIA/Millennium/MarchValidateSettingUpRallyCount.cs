/*
 * Allows at most one rally in setup at a time. Starting a rally fails while any of the player's
 * own rallies is still in SettingUp status, and non-rally marches always pass.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class MarchValidateSettingUpRallyCount : MarchValidateStep {

        public override void Validate(MarchSetupModel model, Action<ValidateResult> result) {
            var marchSystem = Systems.Get<MarchSystem>();
            var actualActiveRallies = marchSystem.CountMarchesThatMatch(march => march.Status == MarchStatus.SettingUp && 
                                                                 marchSystem.IsRally(march) && marchSystem.IsOwnMarch(march));
            var isRally = marchSystem.IsRally(model.MarchType);
            result(isRally && actualActiveRallies != 0 ? ValidateResult.Fail : ValidateResult.Success);
        }
    }
}
