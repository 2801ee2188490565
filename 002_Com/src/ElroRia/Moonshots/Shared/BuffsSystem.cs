/*
 * Turns server buff updates into game events. When a ServerActiveBuffsUpdatedEvent arrives, the
 * system copies the buffs into ActiveBuffs and gives the same list to an ActiveBuffsHandler on its
 * GameObject, which counts the buffs down and watches for expiry. It then broadcasts
 * PlayerActiveBuffUpdatedEvent, and the handler's expiry signal becomes a
 * PlayerActiveBuffExpiredEvent. The generic variant also keeps the balancing config once it is
 * loaded.
 */
using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
	using UnityEngine;

	public sealed class PlayerActiveBuffUpdatedEvent : GameEvent
	{
		public List<IActiveBuff> ActiveBuffs { get; private set; }
		public PlayerActiveBuffUpdatedEvent Set(List<IActiveBuff> activeBuffs)
		{
			ActiveBuffs = activeBuffs;
			return this;
		}
	}

	public sealed class ServerActiveBuffsUpdatedEvent : GameEvent
	{
		public List<IActiveBuff> ActiveBuffs { get; private set; }
		public ServerActiveBuffsUpdatedEvent Set(List<IActiveBuff> activeBuffs)
		{
			ActiveBuffs = activeBuffs;
			return this;
		}
	}

	public sealed class PlayerActiveBuffExpiredEvent : GameEvent {}

	public sealed class PlayerActiveBuffQueryEvent: GameEvent {}

	public abstract class BuffsSystem<T> : BuffsSystem where T : BalancingData
	{
		public T Config { get; private set; }

		public override void AwakeSystem()
		{
			// The callback runs at once if the config is already loaded, and otherwise when the
			// config arrives.
			Systems.Get<BalancingSystem<T>>().AddOnConfigDownloadedCallback(SetGameConfig);
			base.AwakeSystem();
		}

		protected void SetGameConfig(T config)
		{
			Config = config;
		}
	}

	public abstract class BuffsSystem : MonoBehaviour, ISystem
	{
		public readonly List<IActiveBuff> ActiveBuffs = new List<IActiveBuff>();

		private ActiveBuffsHandler _activeBuffsHandler;

		public virtual void AwakeSystem()
		{
			this.Listeners().Add<ServerActiveBuffsUpdatedEvent>(OnServerActiveBuffsUpdatedEvent);

			_activeBuffsHandler = gameObject.GetComponent<ActiveBuffsHandler>();
			// A handler already on the GameObject is reused rather than duplicated.
			if (_activeBuffsHandler == false)
			{
				_activeBuffsHandler = gameObject.AddComponent<ActiveBuffsHandler>();
			}

			_activeBuffsHandler.BuffsExpired += OnActiveBuffsExpired;
		}

		public virtual void PostAwakeSystem() { }

		protected virtual void OnDestroy()
		{
			this.Listeners().RemoveAll();

			if (_activeBuffsHandler != null)
			{
				_activeBuffsHandler.BuffsExpired -= OnActiveBuffsExpired;
				_activeBuffsHandler = null;
			}
		}

		protected virtual void OnServerActiveBuffsUpdatedEvent(ServerActiveBuffsUpdatedEvent eventData)
		{
			ActiveBuffs.Clear();
			ActiveBuffs.AddRange(eventData.ActiveBuffs);

			_activeBuffsHandler.SetActiveBuffs(eventData.ActiveBuffs);
			
			// The event carries the system's own ActiveBuffs list rather than a copy, so receivers
			// see later changes to its contents.
			EventsManager.SendEvent(new PlayerActiveBuffUpdatedEvent().Set(ActiveBuffs));
		}

		private void OnActiveBuffsExpired()
		{
			EventsManager.SendEvent<PlayerActiveBuffExpiredEvent>();
		}
	}
}
