/*
 * Base for widgets built on a Unity Button. It routes the Button's click to one delegate, plays
 * the click sound first, and maps Interactable onto the Button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    [RequireComponent(typeof(Button))]
    public class ButtonWidgetBase<T> : Widget<T> where T : IWidgetModel, new()
    {
        #region Inspector

        [SerializeField]
        protected Button _button;
        [SerializeField]
        protected AudioAsset _clickSound;

        #endregion

        private Action _buttonAction;

        /// <summary>
        /// Fetches the Button here, replacing any inspector value, and subscribes OnClick.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _button = GetComponent<Button>();
            _button.onClick.AddListener(OnClick);
        }

        protected virtual void PlayClickSound()
        {
            if (_clickSound != null)
                Systems.Get<DynamicAudioSystem>().Play(_clickSound, false, null, false);
        }

        /// <summary>
        /// With no action set, no sound plays either; when there is one, the sound plays before the
        /// action runs.
        /// </summary>
        protected virtual void OnClick()
        {
            if (_buttonAction != null)
            {
                PlayClickSound();
                _buttonAction();
            }
        }

        protected override IPromise InitializeData()
        {
            // Clearing and then re-adding leaves exactly one OnClick listener, even though Awake
            // already added one, and drops any listener added directly to onClick.
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(OnClick);
            Interactable = true;

            return Promise.Resolved();
        }

        public void SetAction(Action newAction)
        {
            _buttonAction = newAction;
        }

        public void AddAction(Action additionalAction)
        {
            // Combines delegates; removing the last one leaves null, and clicks then do nothing.
            _buttonAction += additionalAction;
        }

        public void RemoveAction(Action removedAction)
        {
            _buttonAction -= removedAction;
        }

        public override bool Interactable
        {
            get { return _button.interactable; }
            set { _button.interactable = value; }
        }

        /// <summary>
        /// Re-enables the Button and drops the action before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            Interactable = true;
            _buttonAction = null;
            base.Dispose();
        }
    }
}
