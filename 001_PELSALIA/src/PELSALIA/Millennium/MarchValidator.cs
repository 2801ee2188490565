/*
 * Generic validator closed over march steps and the march setup model.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    [Serializable]
    public class MarchValidator : Validator<MarchValidateStep, MarchSetupModel>  {

    }
}
