/*
 * Delivery marches must carry at least one unit of the resource whose id is the Vip possessed
 * stat; other march types pass.
 */
using System;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats;

namespace PELSALIA.Millennium  {
    public class MarchValidateUb : MarchValidateStep {

        public override void Validate(MarchSetupModel model, Action<ValidateResult> result) {
            var validateResult = ValidateResult.Success;
            if (Systems.Get<MarchSystem>().IsDelivery(model.MarchType)) {
                var resourceAmount = 0L;
                // A missing key leaves the amount at 0, so the result is Incomplete rather than
                // Fail.
                model.Resources.TryGetValue(Systems.Get<MillenniumStatsSystem>().Vip.PossessedStat.Id, out resourceAmount);
                if (resourceAmount < 1L) {
                    validateResult = ValidateResult.Incomplete;
                }
            }
            result(validateResult);
        }
    }
}
