/*
 * Completes when the configured dialog is open. It ends immediately if DialogManager already
 * reports the dialog active. Otherwise it ends on the first DialogOpened event whose widget id
 * equals the dialog's asset name.
 */
using ElroRia.Millenium.UI.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/PlayerOpenDialog")]
    public class PlayerOpenDialogTutorialInstruction : TutorialInstruction
    {
        [SerializeField]
        [FormerlySerializedAs("Dialog")]
        private AssetReference _dialog;

        public override void Begin()
        {
            // Precondition: a DialogManager must be present in the scene, because the lookup
            // result is used directly.
            var dialogManager = Object.FindObjectOfType<DialogManager>();
            var isDialogActive = dialogManager.IsDialogActive(_dialog.AssetName);
            if (isDialogActive)
            {
                End();
                return;
            }

            EventsManager.AddListener<DialogOpened>(OnDialogOpened);
        }

        private void OnDialogOpened(DialogOpened eventData)
        {
            // Other dialogs are ignored and leave the listener registered.
            if (eventData.Widget.Id == _dialog.AssetName)
            {
                EventsManager.RemoveListener<DialogOpened>(OnDialogOpened);
                End();
            }
        }
    }
}
