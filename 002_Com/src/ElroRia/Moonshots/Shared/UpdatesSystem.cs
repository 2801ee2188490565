/*
 * Every add or remove, whether static or through IUpdateActions, goes to the static lists of
 * UpdatesManager. The component's Update, FixedUpdate and LateUpdate callbacks then run the
 * matching list.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Runs the actions of UpdatesManager from the engine's loop, and lends its coroutines to
	/// objects that have none running.
	/// </summary>
	public class UpdatesSystem : MonoBehaviour, ISystem, IUpdateActions
	{
		/// <summary>
		/// The static helpers cover only the per-frame list; fixed-step and end-of-frame actions
		/// are added and removed through the IUpdateActions interface.
		/// </summary>
		public static void AddUpdate(Action action, UnityEngine.Object context = null)
		{
			UpdatesManager.AddUpdate(action, context);
		}

		public static void RemoveUpdate(Action action)
		{
			UpdatesManager.RemoveUpdate(action);
		}

		/// <summary>
		/// The lists are static fields of UpdatesManager and need no setup, so both system hooks
		/// are empty.
		/// </summary>
		public void AwakeSystem()
		{
		}

		public void PostAwakeSystem()
		{
		}

		private void Update()
		{
			UpdatesManager.RunUpdates();
		}

		private void FixedUpdate()
		{
			UpdatesManager.RunFixedUpdates();
		}

		private void LateUpdate()
		{
			UpdatesManager.RunLateUpdates();
		}

		/// <summary>
		/// These reach the same static lists as the static helpers, so an action added one way can
		/// be removed the other way.
		/// </summary>
		void IUpdateActions.AddUpdate(Action action, UnityEngine.Object context)
		{
			UpdatesManager.AddUpdate(action, context);
		}

		void IUpdateActions.RemoveUpdate(Action action)
		{
			UpdatesManager.RemoveUpdate(action);
		}

		void IUpdateActions.AddFixedUpdate(Action action, UnityEngine.Object context)
		{
			UpdatesManager.AddFixedUpdate(action, context);
		}

		void IUpdateActions.RemoveFixedUpdate(Action action)
		{
			UpdatesManager.RemoveFixedUpdate(action);
		}

		void IUpdateActions.AddLateUpdate(Action action, UnityEngine.Object context)
		{
			UpdatesManager.AddLateUpdate(action, context);
		}

		void IUpdateActions.RemoveLateUpdate(Action action)
		{
			UpdatesManager.RemoveLateUpdate(action);
		}
	}
}
