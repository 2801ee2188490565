/*
 * Blocks aggressive marches against a player base whose shield is up. Non-aggressive marches, a
 * null target and targets without base data all pass, because each null is checked before the
 * shield flag is read.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium  {
    public class MarchValidateTargetShield : MarchValidateStep {

        public override void Validate(MarchSetupModel model, Action<ValidateResult> result) {
            var validateResult = ValidateResult.Success;
            var marchSystem = Systems.Get<MarchSystem>();
            if (marchSystem.IsMarchAggressive(model.MarchType)) {
                WorldMapObject target = model.Target;
                if (target != null && target.PlayerBaseData != null && target.PlayerBaseData.HasShield) {
                    validateResult = ValidateResult.Fail;
                }
            }
            result(validateResult);
        }
    }
}
