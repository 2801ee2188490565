/*
 * A screen base that shows and hides itself through its Canvas and CanvasGroup. Awake caches both
 * components, InitializeData starts the screen hidden, and OnInitialized plays the optional open
 * sound and then shows it. Activate and Deactivate go through the same Visible setter. Close does
 * not hide anything itself; it raises a CloseActiveScreen event and leaves the closing to whoever
 * listens. Visible reads back as true only when the group's alpha is approximately 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared {
    /// <summary>
    /// Make every screen inherit from ScreenWidget instead of Widget, with ScreenWidget<T> for example.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    [RequireComponent(typeof(Canvas))]
    [RequireComponent(typeof(GraphicRaycaster))]
    public class ScreenWidget<T> : Widget<T>, IScreenWidget where T : IWidgetModel, new() {
        protected CanvasGroup CanvasGroup;
        protected Canvas MyCanvas;
        [SerializeField]
        protected AudioAsset _openSound;

        public GameObject GameObject { get { return gameObject; } }
        public string WidgetId { get { return Id; } }

        #region Widget

        public override bool Visible {
            get {
                // Visibility is read from the alpha alone, not from whether the Canvas is enabled.
                return Mathf.Approximately(CanvasGroup.alpha, 1.0f);
            }
            set {
                // Each component is checked separately, so setting Visible before Awake has cached
                // them changes nothing instead of throwing.
                if (MyCanvas) {
                    MyCanvas.enabled = value;
                }
                if (CanvasGroup != null) {
                    CanvasGroup.alpha = value ? 1.0f : 0.0f;
                    // Raycasts follow visibility, so a hidden screen at alpha 0 does not catch
                    // clicks meant for what is behind it.
                    CanvasGroup.blocksRaycasts = value;
                }
            }
        }

        protected override void Awake() {
            // Both lookups happen before base.Awake, so the fields are already set once base
            // initialization runs.
            CanvasGroup = GetComponent<CanvasGroup>();
            MyCanvas = GetComponent<Canvas>();
            base.Awake();
        }

        public override void Close() {
            EventsManager.SendEvent<CloseActiveScreen>(null);
        }

        protected override IPromise InitializeData() {
            // The screen starts hidden, so nothing shows until OnInitialized sets it visible.
            Visible = false;
            return Promise.Resolved();
        }

        protected virtual void PlayOpenSound() {
            if (_openSound != null) {
                Systems.Get<DynamicAudioSystem>().Play(_openSound);
            }
        }

        public override void OnInitialized() {
            base.OnInitialized();
            // The sound plays before the screen becomes visible.
            PlayOpenSound();
            Visible = true;
        }
        #endregion

        #region IScreenWidget
        public virtual void Activate() {
            Visible = true;
        }

        public virtual void Deactivate() {
            Visible = false;
        }

        #endregion
    }
}
