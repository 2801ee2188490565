using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	public static class UpdateHandlerExtensionMethods
	{
		/// <summary>
		/// An update handler on the owner's GameObject (its UpdateHandlerFactory, added if missing)
		/// that calls updateFunc every interval seconds once started.
		/// </summary>
		public static UpdateHandler CreateUpdateHandler(this Component owner, Action updateFunc, float interval = 0f)
		{
			var factory = owner.GetComponent<UpdateHandlerFactory>();
			if (factory == null)
			{
				factory = owner.gameObject.AddComponent<UpdateHandlerFactory>();
			}

			var updateHandler = factory.CreateUpdateHandler();
			updateHandler.SetUpdateFunc(updateFunc, interval);
			return updateHandler;
		}
	}
}
