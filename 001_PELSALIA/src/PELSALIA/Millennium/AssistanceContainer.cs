/*
 * An asset that describes one assistance sequence: the dialog to open, its title key and its
 * ordered steps. ShowAssistance asks for that dialog by asset name and passes along this container
 * and an optional callback. Triggers use Name to build their save keys.
 */
using System;
using PELSALIA.Millennium.Widgets;
using ElroRia.Millenium.Scripts.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class AssistanceContainer : ScriptableObject, IAssistanceContainer, IValidateAssetCallbackReceiver
    {
        [SerializeField, NotNull]
        private AssetReference _assistanceDialog;

        [SerializeField, NotNull]
        private LocalizationKey _assistanceTitleLocKey;

        [SerializeField]
        private AssistanceStep[] _assistanceSteps;

        [SerializeField]
        private bool _shouldDisplayInCatalog = true;

        /// <summary>
        /// This is the asset's own name. Renaming the asset changes the save key that triggers
        /// build from it.
        /// </summary>
        public string Name => name;

        public bool ShouldDisplayInCatalog => _shouldDisplayInCatalog;

        public void ShowAssistance(Action<AssistanceClosedReason> onAssitanceShownCallback = null)
        {
            AssistanceMessageDialogParameters parameters = new AssistanceMessageDialogParameters()
                .Set(this, onAssitanceShownCallback);
            
            // The dialog is requested through an event rather than opened directly.
            EventsManager.SendEvent(new OpenSneakyDialog().Set(_assistanceDialog.AssetName, parameters));
        }

        public IAssistanceStep[] GetAllAssistanceSteps()
        {
            return _assistanceSteps;
        }

        public LocalizationKey GetTitle()
        {
            return _assistanceTitleLocKey;
        }

        public bool IsAssetValid()
        {
            // The asset fails validation when the step array is missing or holds any null entry.
            return _assistanceSteps != null && !CollectionUtils.HasAnyNullElement(_assistanceSteps);
        }
    }
}
