/*
 * Rejects a non-reinforcement march aimed at the player's own alliance. It also rejects a
 * non-march target whose stored coordinates differ from the target object's position.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class MarchValidateTarget : MarchValidateStep {

        public override void Validate(MarchSetupModel model, Action<ValidateResult> result) {
            var validateResult = ValidateResult.Success;
            var marchSystem = Systems.Get<MarchSystem>();
            if (!marchSystem.MarchAttributes[model.MarchType].Reinforcement) {
                // The target's alliance comes from the targeted march when a march id is set, and
                // otherwise from the world map object. A march that cannot be found leaves the
                // alliance at 0.
                long targetAllianceId = 0;
                if (model.TargetMarchId != 0L) {
                    var targetMarch = marchSystem.GetMarch(model.TargetMarchId);
                    if (targetMarch != null) {
                        targetAllianceId = targetMarch.AllianceId;
                    }
                } else {
                    targetAllianceId = Systems.Get<WorldMapSystem>().WorldMapHelper.GetAllianceId(model.Target);
                }

                // An alliance id of zero means no alliance, so a target without an alliance never
                // blocks the march.
                if (targetAllianceId != 0L && targetAllianceId == Systems.Get<AllianceSystem>().AllianceId) {
                    validateResult = ValidateResult.Fail;
                }
            }
            if (validateResult == ValidateResult.Success && model.TargetMarchId == 0L && model.Target != null && model.TargetCoordinates != model.Target.Position) {
                validateResult = ValidateResult.Fail;
            }
            result(validateResult);
        }
    }
}
