/*
 * Tutorial stage asset whose steps are cloned at run time and which announces its end before the
 * base end logic runs.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialStage")]
	public class TutorialStage : TutorialElement
	{
		[SerializeField]
		private List<TutorialStep> _tutorialElement;

		public override void InstantiateElements()
		{
			for (int i = 0; i < _tutorialElement.Count; i++)
			{
				if (_tutorialElement[i] != null)
				{
					// Each non-null step is cloned so changes at run time leave the asset
					// untouched. Null slots are skipped.
					AddCastedTutorialElement(Instantiate(_tutorialElement[i]), _tutorialElement[i]);
				}
			}
		}

		public override void End()
		{
			EventsManager.SendEvent<TutorialStageEndedEvent>(null);
			base.End();
		}
	}
}
