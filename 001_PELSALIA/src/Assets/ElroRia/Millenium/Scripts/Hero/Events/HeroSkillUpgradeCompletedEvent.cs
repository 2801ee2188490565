/*
 * Event carrying the error message from a hero skill upgrade; Set stores it and returns this same
 * instance so calls can chain.
 */
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Moonshots.Shared;

namespace Assets.ElroRia.Millenium.Scripts.Hero.Events
{
	public class HeroSkillUpgradeCompletedEvent : GameEvent
	{
		public ErrorMessage HeroSkillUpgradeError { get; private set; }

		public HeroSkillUpgradeCompletedEvent Set(ErrorMessage heroSkillUpgradeError)
		{
			HeroSkillUpgradeError = heroSkillUpgradeError;
			return this;
		}
	}
}
