/*
 * Event carrying an updated hero together with its skills and stats; Set returns this instance for
 * chaining.
 */
using Com.Elroria.Millennium.Protobuf.Hero;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Millenium.Hero.Events
{
	public class HeroUpdatedEvent : GameEvent
	{
		public Com.Elroria.Millennium.Protobuf.Hero.Hero Hero { get; private set; }
		public List<HeroSkill> HeroSkills { get; private set; }
		public List<IValueStat> HeroStats { get; private set; }

		/// <summary>
		/// HeroStats defaults to null, so listeners must handle a missing stat list when callers
		/// pass only the hero and skills.
		/// </summary>
		public HeroUpdatedEvent Set(Com.Elroria.Millennium.Protobuf.Hero.Hero hero,
			List<HeroSkill> heroSkills, List<IValueStat> heroStats = null)
		{
			Hero = hero;
			HeroSkills = heroSkills;
			HeroStats = heroStats;
			return this;
		}
	}
}
