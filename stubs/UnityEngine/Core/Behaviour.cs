// Engine stand-in: UnityEngine.Behaviour: a component that can be switched on and off; a
// MonoBehaviour gets OnEnable/OnDisable when the switch changes on an active object.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (this is MonoBehaviour mb)
					World.EnabledChanged(mb);
			}
		}

		public bool isActiveAndEnabled => _enabled && _go != null && _go._inWorld && _go.activeInHierarchy;
	}
}
