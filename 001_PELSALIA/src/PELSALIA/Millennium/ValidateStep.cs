using System;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    [Serializable]
    public abstract class ValidateStep<T> : ScriptableObject {
        /// <summary>
        /// The dialog is shown only when Title and Message are both set; otherwise a non-Success
        /// result goes straight to the caller.
        /// </summary>
        public GenericDialogData DialogData;

        public abstract void Validate(T model, Action<ValidateResult> result);
    }

    /// <summary>
    /// Only Success moves the chain on by itself; Incomplete and Fail stop it unless a YesNo dialog
    /// lets the user continue.
    /// </summary>
    public enum ValidateResult {
        Success,
        Incomplete,
        Fail
    }
}
