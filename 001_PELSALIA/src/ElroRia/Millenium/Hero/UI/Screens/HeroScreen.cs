using ElroRia.Millenium.Hero.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hero.UI.Screens
{
    public class HeroScreen : ScreenWithTabs<HeroScreenParameters>
    {
		[SerializeField, SlotConstrain(typeof(Widget))] private SlotContent _backgroundSlot;
		[SerializeField] protected Widget _heroTabPrefab;
		
		public override bool Visible
		{
            get => base.Visible;
            set
            {
                // Unity's equality check for destroyed objects makes this guard skip gameObject
                // access once the screen has been destroyed. The activeSelf comparison avoids
                // calling SetActive when the state would not change.
                if(this != null && gameObject.activeSelf != value)
                    gameObject.SetActive(value);

                base.Visible = value;
            }
		}

		/// <summary>
		/// Opens the tabbed hero screen and asks for fresh hero data as it loads. It hides the
		/// shared background slot while the hero tab is active and shows it for every other tab.
		/// Dispose turns the background back on, so whatever screen uses the layout next starts
		/// with it visible.
		/// </summary>
		protected override IPromise InitializeData()
		{
			// query for updated hero data
			EventsManager.SendEvent<HeroQueryEvent>();
			return base.InitializeData();
		}

		protected override void OnTransitionComplete(WidgetLoadingTransition widgetLoading, ITabWidget tab, object parameters)
		{
			// Compares the prefab ids, so the background is hidden only when the loaded tab comes
			// from the hero tab prefab.
			_layoutInstance.GetSlot(_backgroundSlot).gameObject.SetActive(tab.Widget.Id != _heroTabPrefab.Id);

			base.OnTransitionComplete(widgetLoading, tab, parameters);
		}

		public override void Dispose()
		{
			_layoutInstance.GetSlot(_backgroundSlot).gameObject.SetActive(true);
			base.Dispose();
		}
	}
}
