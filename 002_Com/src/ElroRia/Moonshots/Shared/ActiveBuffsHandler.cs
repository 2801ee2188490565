/*
 * Counts down a set of buffs once per second and keeps reporting expiry. SetActiveBuffs replaces
 * the tracked list and restarts the one-second tick that decrements each buff's SecondsRemaining.
 * It also restarts a coroutine that checks every second for any expired buff and raises
 * BuffsExpired. The buff objects are shared with the caller, so the countdown is visible there
 * too.
 */
namespace ElroRia.Moonshots.Shared
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public sealed class ActiveBuffsHandler : MonoBehaviour
	{
		public event Action BuffsExpired;

		private readonly List<IActiveBuff> _activeBuffs = new List<IActiveBuff>();

		private UpdateHandler _updateHandler;
		private Coroutine _handleFunc;
		private bool _isRunning;
		
		private void Awake()
		{
			_updateHandler = this.CreateUpdateHandler(UpdateActiveBuffs, 1f);
		}
		
		public void SetActiveBuffs(List<IActiveBuff> buffs)
		{
			// The previous check loop is stopped first so that only one coroutine raises
			// BuffsExpired.
			if (_handleFunc != null)
			{
				_isRunning = false;
				StopCoroutine(_handleFunc);
				_handleFunc = null;
			}

			if (_updateHandler != null)
			{
				_updateHandler.StopUpdate();
				_updateHandler.SetUpdateFunc(UpdateActiveBuffs, 1f);
				_updateHandler.StartUpdate();
			}

			_activeBuffs.Clear();
			_activeBuffs.AddRange(buffs);
			
			_handleFunc = StartCoroutine(HandleExpiration());
		}

		private void UpdateActiveBuffs()
		{
			for (int i = 0; i < _activeBuffs.Count; i++)
			{
				_activeBuffs[i].SecondsRemaining--;
			}
		}

		private IEnumerator HandleExpiration()
		{
			_isRunning = true;
			while (_isRunning)
			{
				bool expired = false;
				for (int i = 0; i < _activeBuffs.Count; i++)
				{
					if (_isRunning && _activeBuffs[i].IsExpired == true)
					{
						expired = true;
						break;
					}
				}

				// The event fires again on each one-second pass for as long as any buff still
				// reports expired.
				if (_isRunning && expired && BuffsExpired != null)
				{
					BuffsExpired();
				}

				yield return new WaitForSeconds(1f);
			}
		}
	}
}
