/*
 * Turns off the first active WorldClickInputController found in the loaded scenes until this step
 * is reverted.
 */
using ElroRia.Millenium.Inputs.World;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/DisableWorldClickInputController")]
    public class DisableWorldClickInputControllerTutorialInstruction : TutorialInstruction
    {
        /// <summary>
        /// Kept so that the revert callback re-enables the same instance that Begin disabled.
        /// </summary>
        private WorldClickInputController _inputController;
        public override void Begin()
        {
            _inputController = FindObjectOfType<WorldClickInputController>();
            _inputController.enabled = false;
            AddRevertCallback(() => _inputController.enabled = true);
            End();
        }
    }
}
