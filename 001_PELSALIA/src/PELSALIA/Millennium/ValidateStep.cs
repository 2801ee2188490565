/*
 * Base asset for one validation check on a model. It reports its result through a callback and
 * carries a GenericDialogData field.
 */
using System;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    [Serializable]
    public abstract class ValidateStep<T> : ScriptableObject {
        public GenericDialogData DialogData;

        public abstract void Validate(T model, Action<ValidateResult> result);
    }
}
