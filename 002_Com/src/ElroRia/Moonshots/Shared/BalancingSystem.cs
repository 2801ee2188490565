/*
 * Loads a balancing config asset once and hands it to callbacks. Callbacks added before loading
 * are queued and run when SetBalancing stores the result, and later callbacks run at once.
 */
using UnityEngine;
using System;

namespace ElroRia.Moonshots.Shared
{
	public interface IBalancingChange<T>
	{
		void OnChange(T costs);
	}

	public abstract class BalancingSystem : MoonshotsMonoBehaviour, ISystem
	{
		[SerializeField]
		protected AssetReference _gameConfigReference;

		public abstract IPromise LoadBalancing();

		public abstract void AddOnConfigDownloadedCallback(Action callback);

		public virtual void AwakeSystem() { }
		public virtual void PostAwakeSystem() { }
	}

	public abstract class BalancingSystem<T> : BalancingSystem where T : BalancingData
	{
		public T Config { get; private set; }

		// Called when balancing data config was downloaded
		protected Action<T> OnConfigDownloaded;

		public void AddOnConfigDownloadedCallback(Action<T> callback)
		{
			// This uses Unity object truthiness, so a destroyed config also counts as not loaded.
			if (!Config)
			{
				OnConfigDownloaded += callback;
				return;
			}

			callback.Invoke(Config);
		}

		public override void AddOnConfigDownloadedCallback(Action callback)
		{
			// Wraps a parameterless callback so it follows the same queue-or-run rule.
			AddOnConfigDownloadedCallback(_ => callback());
		}

		public override IPromise LoadBalancing()
		{
			if (Config != null) return Promise.Resolved();
			return Systems.Get<AssetBundlesSystem>().LoadAssetAsync<T>(_gameConfigReference).Then(new Action<T>(SetBalancing));
		}

		protected void SetBalancing(T result)
		{
			Config = result;

			if (OnConfigDownloaded != null)
			{
				OnConfigDownloaded(result);
				// Clearing the queue makes sure each waiting callback runs only once.
				OnConfigDownloaded = null;
			}

			EventsManager.SendEvent(new AddDebugToolsLabel("Application/Info/Balancing", Config.Version));
		}
	}
}
