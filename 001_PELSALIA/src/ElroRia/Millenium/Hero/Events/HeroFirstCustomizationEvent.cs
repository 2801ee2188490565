/*
 * Defines two events for a hero's first customization: one carries the chosen visual id and name,
 * the other the resulting hero with its stats and skills.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Hero;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Millenium.Hero.Events
{
	public class HeroFirstCustomizationCompletedEvent : GameEvent
	{
		public Com.Elroria.Millennium.Protobuf.Hero.Hero CustomizedHero { get; private set; }
		public List<Stat> HeroStats { get; private set; }
		public List<HeroSkill> HeroSkills { get; private set; }

		/// <summary>
		/// Stores the list references as given, without copying them, so later changes to those
		/// lists show through the event.
		/// </summary>
		public HeroFirstCustomizationCompletedEvent Set(Com.Elroria.Millennium.Protobuf.Hero.Hero customizedHero, List<Stat> heroStats, List<HeroSkill> heroSkills)
		{
			CustomizedHero = customizedHero;
			HeroStats = heroStats;
			HeroSkills = heroSkills;
			return this;
		}
	}

	public class HeroFirstCustomizationEvent : GameEvent
	{
		public int VisualWodId { get; private set; }
		public string HeroName { get; private set; }

		public HeroFirstCustomizationEvent Set(int visualWodId, string heroName)
		{
			VisualWodId = visualWodId;
			HeroName = heroName;
			return this;
		}
	}
}
