/*
 * Tutorial step asset that clones its instruction assets at run time, signals its end to listeners
 * such as TutorialReverter, and can check itself for a missing list or empty slots.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialStep")]
	public class TutorialStep : TutorialElement, IValidateAssetCallbackReceiver
	{
		[SerializeField]
		private List<TutorialInstruction> _tutorialElement;

		public override void InstantiateElements()
		{
			for (int i = 0; i < _tutorialElement.Count; i++)
			{
				if (_tutorialElement[i] != null)
				{
					AddCastedTutorialElement(Instantiate(_tutorialElement[i]), _tutorialElement[i]);
				}
			}
		}

		public override void End()
		{
			EventsManager.SendEvent<TutorialStepEndedEvent>(null);
			base.End();
		}

		/// <summary>
		/// Fails on a null list or on the first null entry, logging that index. An empty list
		/// passes.
		/// </summary>
		public bool IsAssetValid()
		{
			if (_tutorialElement == null)
			{
				Debug.LogError("_tutorialElement empty", this);
				return false;
			}

			for (int i = 0; i < _tutorialElement.Count; i++)
			{
				if (_tutorialElement[i] == null)
				{
					Debug.LogError(string.Format("_tutorialElement index = {0} null", i.ToString()), this);
					return false;
				}
			}

			return true;
		}
	}
}
