using System;
using PELSALIA.MoonshotsShared;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	//! <summary>
	//! Abstract class representing an instruction. A instruction contains a flow of TutorialElement, executed via the EndStepCallback. 
	//! A instruction is represented by a ScriptableObject. When it is set as a definition, every time an instruction is called, it copies itself.
	//! It then links itself to the step by the containing step by it's index, to indicate it is the nth instruction for that step.
	//! </summary>
	public abstract class TutorialInstruction : TutorialElement
	{
		[EnumFlag]
		public TutorialRevertMode _revertMode;
		
		public bool TrackInstructionEnd = false;

		private bool _endSent;
		
		/// <summary>
		/// Instructions may have no children, so an empty list does not end them during
		/// initialisation.
		/// </summary>
		protected override bool EndIfTutorialElementsNullOrEmpty => false;

		public bool HasRevert => _revertMode > 0;

		/// <summary>
		/// Begin runs after base setup, so the skip listener and OnComplete are already in place.
		/// </summary>
		public override void InitializeElement(Action onComplete)
		{
			base.InitializeElement(onComplete);
			Begin();
		}

		/// <summary>
		/// The default only ends. Subclasses override it to wait for their own condition.
		/// </summary>
		public virtual void Begin()
		{
			End();
		}

		/// <summary>
		/// The tracking and ended events are sent before base End, which destroys the instance.
		/// </summary>
		public override void End()
		{
			if (_endSent)
			{
				return;
			}
			_endSent = true;

			if (TrackInstructionEnd)
			{
				EventsManager.SendEvent(new TutorialTrackingEvent(name + " - End"));
			}

			EventsManager.SendEvent<TutorialInstructionEndedEvent>(null);
			base.End();
		}

		/// <summary>
		/// A callback is registered only when some revert mode flag is set.
		/// </summary>
		protected void AddRevertCallback(Action action)
		{
			if (HasRevert)
			{
				EventsManager.SendEvent(new AddTutorialRevertEvent().Set(action, _revertMode));
			}
		}
	}
}
