/*
 * A two-state button. CurrentValue decides which of two images is enabled, and each click flips it
 * before the base click handling. The configured action is wrapped so it receives the current
 * value. Parameters are applied on initialization and on each data change, and a null model hides
 * the widget instead.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
	public class ToggleButtonWidget : ButtonWidgetBase<ToggleButtonWidgetParameters>, IPointerDownHandler, IPointerUpHandler, HasAction, HasButton
	{
		[SerializeField]
        private Image _on;
        [SerializeField]
        private Image _off;
        /// <summary>
        /// Kept in step with the two images only through the CurrentValue setter, so writing the
        /// field directly leaves them stale.
        /// </summary>
        private bool _currentValue;
        private AudioAsset _clickSoundOverride;

        /// <summary>
        /// A set override replaces the serialized click sound. Nothing plays when both are null.
        /// </summary>
        protected override void PlayClickSound()
        {
            AudioAsset voiceOrg = _clickSound;

            if (_clickSoundOverride != null)
            {
                voiceOrg = _clickSoundOverride;
            }

            if (voiceOrg != null)
            {
                Systems.Get<DynamicAudioSystem>().Play(voiceOrg);
            }
        }

        public bool CurrentValue
        {
            get
            {
                return _currentValue;
            }
            set
            {
                // Exactly one image is enabled: _on when true, _off when false.
                _currentValue = value;
                _on.enabled = _currentValue;
                _off.enabled = !_currentValue;


            }
        }

        /// <summary>
        /// Parameters are applied before base initialization runs.
        /// </summary>
        public override void OnInitialized()
        {
            ApplyParameters(Model);
            base.OnInitialized();
        }

        public override void Dispose()
        {
            _clickSoundOverride = null;
            base.Dispose();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!Interactable)
                return;



        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!Interactable)
                return;
            

        }

        public override void ApplyParameters(ToggleButtonWidgetParameters parameters)
        {
            base.ApplyParameters(parameters); // apply base parameters first to have visibility
            // The starting value is read from Model, not from the parameters argument.
            CurrentValue = Model.StartingValue;
            Interactable = parameters.Interactable;
            // The wrapper reads _currentValue when invoked. Because OnClick flips the value before
            // base.OnClick, code run there sees the new value; for example, false becomes true.
            SetAction(parameters.Action != null ? () => { parameters.Action(_currentValue); } : null);


        }

        /// <summary>
        /// Outside play mode the key is returned unchanged instead of being looked up.
        /// </summary>
        protected string LocalizeText(string text)
        {
            return Application.isPlaying ? Systems.Get<LocalizationSystem>().Text(text) : text;
        }

        protected override IPromise OnDataChanged()
        {
            if (Model != null)
            {
                ApplyParameters(Model);
            }
            else
            {
                // A null model hides the widget rather than applying parameters, and base handling
                // still runs.
                Visible = false;
            }
            return base.OnDataChanged();
        }

        protected override void OnClick()
        {
            CurrentValue = !CurrentValue;
            base.OnClick();
        }

        /// <summary>
        /// Listeners go straight onto the Unity Button's onClick, separate from the action set by
        /// SetAction.
        /// </summary>
        public void AddAction(UnityEngine.Events.UnityAction additionalAction)
        {
            _button.onClick.AddListener(additionalAction);
        }

        public void RemoveAction(UnityEngine.Events.UnityAction actionToRemove)
        {
            _button.onClick.RemoveListener(actionToRemove);
        }

        public Button GetButton()
        {
            return GetComponent<UnityEngine.UI.Button>();
        }
    }
}
