/*
 * Shows and hides dialogs through the required ShowHideAnimation and announces both with events.
 * Open stores the callbacks, shows the dialog and listens for overlay clicks. Close stops
 * listening, calls the hide-start callback and, once the hide animation finishes, sends
 * DialogClosed and hands the dialog to the close callback.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;

    using UnityEngine;
    using UnityEngine.Serialization;

    [RequireComponent(typeof(ShowHideAnimation))]
    public abstract class DialogWidgetBase<T> : Widget<T>, IOpen 
        where T : IWidgetModel, new()
    {
        public Action<IOpen> OnClose;

        public Action OnStartHide;

        [SerializeField, FormerlySerializedAs("clickOverlayClose")]
        public bool ClickOverlayClose;

        private ShowHideAnimation _showHideAnimation;

        protected override void Awake()
        {
            base.Awake();

            _showHideAnimation = GetComponent<ShowHideAnimation>();
        }

        public virtual void Open(Action startHide, Action<IOpen> close)
        {
            OnClose = close;
            OnStartHide = startHide;
            
            Show();

            EventsManager.AddListener<OverlayClicked>(OnOverlayClick);
        }

        public virtual void Show()
        {
            // Resets to hidden first, so the show animation always starts from the hidden state,
            // including on reopen.
            _showHideAnimation.HideImmediate();
            gameObject.SetActive(true);
            _showHideAnimation.Show(
                () =>
                {
                    EventsManager.SendEvent(new DialogOpened().Set(this));
                });
        }

        public override void Close()
        {
            // The callback is taken and cleared before hiding, so a repeated Close finds null and
            // cannot run it twice.
            var onCloseAction = OnClose;
            OnClose = null;
            EventsManager.RemoveListener<OverlayClicked>(OnOverlayClick);

            // Requires Open to have run first, since OnStartHide is invoked without a null check.
            OnStartHide();

            _showHideAnimation.Hide(
                () =>
                {
                    EventsManager.SendEvent(new DialogClosed().Set(this));
                    if (onCloseAction != null)
                    {
                        onCloseAction(this);
                    }
                });
        }

        protected virtual void OnOverlayClick(OverlayClicked eventData)
        {
            if (ClickOverlayClose)
            {
                Close();
            }
        }

        public override string ToString()
        {
            return Id;
        }
    }
}
