/*
 * Base class for alliance handlers: AllianceSystem is set from outside but readable only by
 * subclasses, SetGameConfig caches the config, and the remaining hooks do nothing by default.
 */
using ElroRia.Millenium.Balancing;

namespace ElroRia.Millenium.Alliance
{
	public abstract class AllianceHandler
	{
		public AllianceSystem AllianceSystem { protected get; set; }

		protected GameConfig GameConfig;

		protected AllianceHandler() { }

		public virtual void SetGameConfig(GameConfigScriptable config)
		{
			GameConfig = config.GameConfig;
		}

		public virtual void ClearData() { }

		public virtual void AddListeners() { }

		public virtual void RemoveListeners() { }
	}

}
