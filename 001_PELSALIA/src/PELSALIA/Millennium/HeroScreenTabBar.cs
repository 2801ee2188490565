/*
 * Re-reads tab titles on every hero update, so titles built from hero state, such as available
 * skill points, stay current.
 */
using ElroRia.Millenium.Hero.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class HeroScreenTabBar : ScreenTabBar
	{
		protected override void AddListeners()
		{
			base.AddListeners();

			this.Listeners().Add<HeroUpdatedEvent>(OnHeroUpdatedEvent);
		}

		public void OnHeroUpdatedEvent(HeroUpdatedEvent eventData)
		{
			RefreshTabTitles();
		}
	}
}
