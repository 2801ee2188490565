/*
 * Base for floating action buttons that need a Button. The button's onClick calls OnClick, which
 * plays the optional click sound and runs the delegate kept by SetAction, AddAction and
 * RemoveAction, but only when that delegate is set. The UnityAction overloads attach listeners
 * straight to onClick instead, so they skip the sound and the delegate check. Interactable maps
 * onto the button, and Dispose resets it to true and clears the delegate.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    [RequireComponent(typeof(Button))]
    public class HudFloatingActionButtonBase<T> : HudFloatingActionWidget<T>, HasAction, HasButton where T : FloatingActionWidgetParameters, new()
    {
        [SerializeField]
        protected Button _button;

        [SerializeField]
        protected AudioAsset _clickSound;

        private System.Action _action;

        protected override void Awake()
        {
            base.Awake();

            // Whatever was assigned to _button in the Inspector is replaced by the Button on this
            // GameObject.
            _button = GetComponent<Button>();
            _button.onClick.AddListener(OnClick);
        }

        protected virtual void PlayClickSound()
        {
            if (_clickSound != null)
            {
                Systems.Get<DynamicAudioSystem>().Play(_clickSound);
            }
        }

        protected virtual void OnClick()
        {
            // With no delegate set, a click plays no sound.
            if (_action != null)
            {
                PlayClickSound();
                _action.Invoke();
            }
        }

        protected override IPromise InitializeData()
        {
            // Clearing and re-adding leaves OnClick registered exactly once. It also drops any
            // UnityAction listeners added earlier, so they last only until the next
            // initialization.
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(OnClick);

            Interactable = true;

            return Promise.Resolved();
        }

        public void SetAction(System.Action newAction)
        {
            _action = newAction;
        }

        public void AddAction(System.Action action)
        {
            // Combines delegates, so several actions run in order on one click; adding to a null
            // delegate works too.
            _action += action;
        }

        public void RemoveAction(System.Action action)
        {
            _action -= action;
        }

        #region Unity action

        /// <summary>
        /// Adds the provided action to the buttons onclick event.
        /// </summary>
        /// <param name="additionalAction"></param>
        public void AddAction(UnityAction additionalAction)
        {
            _button.onClick.AddListener(additionalAction);
        }

        public void RemoveAction(UnityAction actionToRemove)
        {
            _button.onClick.RemoveListener(actionToRemove);
        }

        #endregion

        #region Widget override

        public override bool Interactable
        {
            get { return _button.interactable; }

            set { _button.interactable = value; }
        }

        public override void Dispose()
        {
            Interactable = true;
            _action = null;
            base.Dispose();
        }

        #endregion

        public Button GetButton()
        {
            return _button;
        }
    }
}
