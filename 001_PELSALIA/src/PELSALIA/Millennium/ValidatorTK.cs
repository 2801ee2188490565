/*
 * Runs a list of validation steps one after another, each answering through a callback, and
 * delivers one final ValidateResult. A failing step with complete dialog data opens a generic
 * dialog whose buttons decide whether the chain goes on or ends with that failure. Without such
 * data the failure is reported at once.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    [Serializable]
    public class Validator<T, K> where T : ValidateStep<K> {
        public List<T> Steps;

        public virtual void Validate(K model, Action<ValidateResult> result) {
            // Starts at the first step; with no steps the callback gets Success at once.
            ValidateStep(0, model, result);
        }

        private void ValidateStep(int i, K model, Action<ValidateResult> result) {
            if (i < Steps.Count) {
                var step = Steps[i];
                // The next step starts only from inside this callback, so steps run strictly in
                // order even when a step answers later.
                step.Validate(model, validateResult => {
                    if (validateResult == ValidateResult.Success) {
                        ValidateStep(i + 1, model, result);
                    } else if (step.DialogData != null && step.DialogData.Title != null && step.DialogData.Message != null) {
                        var parameters = new GenericDialogParameters(step.DialogData);
                        // OkCancel: the first button skips this failure and runs the next step, the
                        // second reports the failure. Any other config offers only the report.
                        if (step.DialogData.ButtonConfig == GenericDialogButtonConfig.OkCancel) {
                            parameters.SetButtonActions(
                                () => { ValidateStep(i + 1, model, result); }, 
                                () => result(validateResult), 
                                null);
                        } else {
                            parameters.SetButtonActions(() => result(validateResult), null, null);
                        }
                        EventsManager.SendEvent(new OpenGenericDialog(parameters));
                    } else {
                        result(validateResult);
                    }
                });
            } else {
                result(ValidateResult.Success);
            }
        }
    }
}
