using UnityEngine;


namespace ElroRia.Moonshots.Shared {
	/// <summary>
	/// All Tab widget's view must inherit from this class!
	/// </summary>
    [System.Serializable][RequireComponent(typeof(CanvasGroup))][RequireComponent(typeof(Canvas))]
	public class TabWidget<T> : Widget<T>, ITabWidget, IHasText where T : IWidgetModel, new() {
		/// Text displayed on the TabButton, only used for Root Tab (tab that aren't Sub Tab)
		[SerializeField,Tooltip("Text displayed on the TabButton, only used for Root Tab (tab that are not Sub Tab)")]
		protected LocalizationKey _locKeyTitle;
		[SerializeField] private string _title = "Title";

		/// Determine TabButton under which a Sub Tab should be displayed, only used for Sub Tab
		[SerializeField,Tooltip("Determine TabButton under which a Sub Tab should be displayed, only used for Sub Tab")]
		private Widget _rootTabPrefab;

		private CanvasGroup _canvasGroup;
		private Canvas _canvas;

		public virtual string Title { get { return _locKeyTitle ? _locKeyTitle.Key : _title; } }
		public Widget Widget { get { return this; } }
		public ITabWidget RootITabPrefab { get { return _rootTabPrefab != null ? _rootTabPrefab.GetComponent<ITabWidget>() : null; } }

		/// <summary>
		/// Unlike ScreenWidget there are no null checks here, so Awake must run before Visible is
		/// set.
		/// </summary>
		public override bool Visible {
			set {
				_canvas.enabled = value;
                _canvasGroup.alpha = value ? 1.0f : 0.0f;
                _canvasGroup.blocksRaycasts = value;
			}
		}

		protected override void Awake() {
			_canvasGroup = GetComponent<CanvasGroup>();
			_canvas = GetComponent<Canvas>();

			base.Awake();
		}

		/// <summary>
		/// Hidden while loading; OnInitialized keeps it deactivated until the screen activates it.
		/// </summary>
		protected override IPromise InitializeData() {
            Visible = false;
            return Promise.Resolved();
		}

		public override void OnInitialized () {
			base.OnInitialized ();
			Deactivate();
		}

        public virtual IPromise Activate() {
            Visible = true;
            return Promise.Resolved();
        }

		public virtual void Deactivate() {
			Visible = false;
		}

		/// <summary>
		/// Routed through an event so the screen manager opens the tab on the active screen.
		/// </summary>
		protected void OpenTab(Widget tabPrefab, object parameters = null) {
			EventsManager.SendEvent(new OpenTab().Set(tabPrefab, parameters));
		}

		/// <summary>
		/// Returns a rejected promise when no ScrollRectMoonshots child exists. With the default
		/// targetId of -1, the scroll jumps to position 1 instead of focusing an item.
		/// </summary>
		protected IPromise FocusListItem(SlotContent listContent, int targetId = -1) {
			var scrollRect = gameObject.GetComponentInChildren<ScrollRectMoonshots>();
			if (scrollRect != null) {
				if (targetId != -1) {
                    var entryList = listContent.As<EntryList>();
                    // The returned promise resolves right away, without waiting for this scroll
                    // sequence.
                    Promise.Sequence(
                        () => Promise.Resolved().WaitFrames(2),//delay then scroll, better scrolling result if we wait a few frame for EntryList to adapt to inner content
                        () => scrollRect.FocusListItem(entryList, targetId));
				}
				else {
					scrollRect.ForceScrollPosition(1);
				}
                return Promise.Resolved();
			}
            return Promise.Rejected(new System.Exception());
		}

        public void SetVisibilityState(bool state)
        {
            Visible = state;
        }

        public LocalizationKey LocalizationKey => _locKeyTitle;
	}
}
