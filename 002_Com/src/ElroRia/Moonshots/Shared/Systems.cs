/*
 * Singleton root that builds and serves the game's systems. On SingletonAwake it instantiates each
 * configured prefab as a child, registers every direct child that has an ISystem component, then
 * runs the two-phase awake. The static Get looks a system up by type through the instance.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	public class Systems : SingletonTemplate<Systems>
	{
		[Comment("This objects will be spawned on SingletonAwake of this object", CommentAttribute.EMessageType.Info, 2)]
		[SerializeField, ReorderableList("_toSpawn", true, true, true, true)]
		string _reorderableListDrawer;
		[SerializeField, HideInInspector]
		private GameObject[] _toSpawn = new GameObject[] { };

		protected SystemsController _systems = new SystemsController();

		protected override void SingletonAwake()
		{
			base.SingletonAwake();

			for (int i = 0; i < _toSpawn.Length; i++)
			{
				var item = _toSpawn[i];
				if (item != null)
				{
					Instantiate(item, transform) ;
				}
			}

			// The scan runs after spawning so the new prefab instances are registered too. Only
			// direct children are scanned.
			for (int i = 0; i < transform.childCount; i++)
			{
				var child = transform.GetChild(i);
				var system = child.GetComponent<ISystem>();

				if (system != null)
				{
					_systems.AddSystem(system);
				}
			}

			_systems.AwakeSystems();
		}

		protected void OnDestroy()
		{
			_systems.Clear();
		}

		public T GetSystem<T>() where T : class
		{
			var system = _systems.GetSystem<T>();

			return system;
		}

		public void AddSystem<T>(T newSystem) where T : ISystem
		{
			MonoBehaviour component = newSystem as MonoBehaviour;
			if (component)
			{
				GameObject go = component.gameObject;
				go.transform.SetParent(this.transform, false);
			}

			_systems.AddSystem(newSystem);
		}
		public static T Get<T>() where T : class
		{
			// Returns null while no Systems instance exists.
			return Instance == null ? null : Instance.GetSystem<T>();
		}
	}
}
