using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Makes the update handlers of its GameObject and runs the started ones every frame while it
	/// is enabled.
	/// </summary>
	public class UpdateHandlerFactory : MonoBehaviour, IUpdateHandlerFactory
	{
		private readonly List<UpdateHandler> _running = new List<UpdateHandler>();

		public UpdateHandler CreateUpdateHandler()
		{
			return new UpdateHandler(this);
		}

		public void StartUpdate(UpdateHandler updateHandler)
		{
			if (!_running.Contains(updateHandler))
			{
				_running.Add(updateHandler);
			}
		}

		public void StopUpdate(UpdateHandler updateHandler)
		{
			_running.Remove(updateHandler);
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		private void Update()
		{
			float deltaTime = Time.deltaTime;
			var current = _running.ToArray();
			for (int i = 0; i < current.Length; i++)
			{
				// One stopped by an earlier handler this frame is not run.
				if (_running.Contains(current[i]))
				{
					current[i].Update(deltaTime);
				}
			}
		}
	}
}
