/*
 * Paged assistance dialog that shows the steps of the container passed in its parameters, one per
 * page, with a title, message, character sprite and per-step prefab. Back and next move between
 * steps, and the complete button appears on the last step. Skip, complete and an outside Close all
 * go through ScheduleDisposal. That method reports the close reason to the callback once, plays
 * the initialization animations backwards, and closes the widget only after every one of them has
 * finished.
 */
using System;
using System.Collections.Generic;
using PELSALIA.MoonshotsShared;
using ElroRia.Millenium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Widgets
{
	public class AssistanceMessageDialog : DialogWidgetBase<AssistanceMessageDialogParameters>
	{
		[SerializeField] [NotNull]
		private ImageSlotContentBehaviour _assistantCharacterSlot;

		[SerializeField] [NotNull]
		private ExpandingButtonSlotContentBehaviour _backButtonSlot;

		[SerializeField] [NotNull]
		private ExpandingButtonSlotContentBehaviour _skipButtonSlot;
		
		[SerializeField] [NotNull]
		private DefaultButtonSlotContentBehaviour _completeButtonSlot;
		
		[SerializeField] [NotNull]
		private ExpandingButtonSlotContentBehaviour _nextButtonSlot;

		[SerializeField] [NotNull]
		private LabelSlotContentBehaviour _textSlot;

		[SerializeField] [NotNull]
		private LabelSlotContentBehaviour _titleSlot;

		[SerializeField] [NotNull]
		private LabelSlotContentBehaviour _pageCounterSlot;

		[SerializeField] [NotNull]
		private PrefabDisplaySlotContentBehavior _visualContentSlot;

		[Header("Current page")]
		[SerializeField] [NotNull]
		private LocalizationKey _genericProportionalValueLocKey;

		[Header("Eva's status")]
		[SerializeField] [NotNull]
		private Sprite _greetingSprite;
		
		/// <summary>
		/// Filled in InitializeData, before OnInitialized reads it to build the page list.
		/// </summary>
		private IAssistanceStep[] _currentSteps;
		
		private int _currentStepIndex;
		
		/// <summary>
		/// Number of backward animations still running; base Close runs when it reaches zero.
		/// </summary>
		private int _playablesToPlayBackwardsCount;

		/// <summary>
		/// Keeps skip, complete, next and Close from scheduling disposal, and invoking the
		/// callback, a second time.
		/// </summary>
		private bool _isAlreadyDisposing;

		private UpdateHandler _canvasUpdaterForSortingFix;

		protected override IPromise InitializeData()
		{
			_currentSteps = Model.Container.GetAllAssistanceSteps();
			return Promise.Resolved();
		}

		public override void OnInitialized()
		{
			base.OnInitialized();

			_isAlreadyDisposing = false;
			
			_skipButtonSlot.As<ExpandingButton>().SetAction(OnSkipButtonPressed);
			_backButtonSlot.As<ExpandingButton>().SetAction(OnBackButtonPressed);
			_nextButtonSlot.As<ExpandingButton>().SetAction(OnNextButtonPressed);
			
			_completeButtonSlot.As<DefaultButtonWidget>().SetAction(OnCompleteButtonPressed);

			int assistanceStepCount = _currentSteps.Length;
			// One asset reference per step, in step order, so the prefab index shown always equals
			// the step index.
			var unityAssets = new AssetReference[assistanceStepCount];
			for (var i = 0; i < _currentSteps.Length; i++)
			{
				IAssistanceStep assistanceStep = _currentSteps[i];
				unityAssets[i] = assistanceStep.VisualContentReference;
			}

			var prefabsParameters = new PrefabDisplayWidgetParameters
			{
				AssetsToSpawn = unityAssets,
				CurrentAssetIndex = 0
			};
			
			_visualContentSlot.As<PrefabDisplayWidget>().ApplyParameters(prefabsParameters);
			
			this.Listeners().Add<ShowHighlightEvent>(OnShowHighlightEvent);
			
			// With no steps, DisplayStep returns at its bounds check and leaves the page empty.
			DisplayStep(0);
		}

		private void OnShowHighlightEvent(ShowHighlightEvent eventData)
		{
			if (_canvasUpdaterForSortingFix == null)
			{
				// Created on the first highlight and reused; ForceCanvasUpdate stops it after
				// running, so each highlight event refreshes the canvas once.
				_canvasUpdaterForSortingFix = this.CreateUpdateHandler(ForceCanvasUpdate, 0f);
			}

			_canvasUpdaterForSortingFix.StartUpdate(0f);
		}

		private void ForceCanvasUpdate()
		{
			var mainCanvas = GetComponent<Canvas>();
			if (mainCanvas != null)
			{
				// Toggling the Canvas off and on again makes Unity re-render it; this runs only
				// when the widget has a Canvas.
				mainCanvas.enabled = false;
				mainCanvas.enabled = true;
			}

			if (_canvasUpdaterForSortingFix != null)
			{
				_canvasUpdaterForSortingFix.StopUpdate();
			}
		}
		
		private void StopCanvasFixUpdate()
		{
			if (_canvasUpdaterForSortingFix != null)
			{
				_canvasUpdaterForSortingFix.StopUpdate();
			}
		}

		private void DisplayStep(int stepIndex)
		{
			if (stepIndex < 0 || stepIndex >= _currentSteps.Length)
			{
				return;
			}

			// Once enabled, the complete button stays active, even after going back to earlier
			// steps.
			if (stepIndex >= _currentSteps.Length - 1) //Last step will display complete button
			{
				EnableCompleteButton();
			}

			_currentStepIndex = stepIndex;
			IAssistanceStep currentStep = _currentSteps[_currentStepIndex];

			// The page counter is one-based: step index 0 of 3 steps shows the values 1 and 3.
			_pageCounterSlot.As<LabelWidget>().SetText(_genericProportionalValueLocKey, stepIndex + 1, _currentSteps.Length);
			_titleSlot.As<LabelWidget>().SetText(Model.Container.GetTitle());

			_backButtonSlot.As<ExpandingButton>().Visible = (stepIndex > 0);
			_nextButtonSlot.As<ExpandingButton>().Visible = (stepIndex < _currentSteps.Length - 1);
			_textSlot.As<LabelWidget>().SetText(currentStep.MessageKey);

			// Every pose resolves to the greeting sprite's name.
			_assistantCharacterSlot.As<ImageWidget>().SetSprite(GetColorImageString(currentStep.Pose));
			
			_visualContentSlot.As<PrefabDisplayWidget>().DisplayPrefabWithIndex(_currentStepIndex);
		}

		//Entire reason to not let designer add the final button to the ones to display in assistance message is to be able to handle complete differently in the future if necessary
		private void EnableCompleteButton()
		{
			Slot completeSlot = _layoutInstance.GetSlot(_completeButtonSlot.GetSlotContent().SlotId);
			// Activates the slot and plays its PlayableSequence only the first time; later calls
			// find it active and do nothing.
			if (!completeSlot.gameObject.activeSelf)
			{
				completeSlot.gameObject.SetActive(true);
				
				var animator = completeSlot.GetComponent<PlayableSequence>();
				if (animator)
				{
					animator.Play();
				}
			}
		}

		private void OnCompleteButtonPressed()
		{
			if (!_isAlreadyDisposing)
			{
				ScheduleDisposal(AssistanceClosedReason.Completed);
			}
		}

		private void OnNextButtonPressed()
		{
			int nextStep = _currentStepIndex + 1;
			if (nextStep >= _currentSteps.Length)
			{
				if (!_isAlreadyDisposing)
				{
					//Note that this should never be reached since complete button will become visible before
					//reaching the last step and should be used to signal the end of assistance
					ScheduleDisposal(AssistanceClosedReason.Completed);
				}
			}
			else
			{
				DisplayStep(_currentStepIndex + 1);
			}
			
		}

		private void OnSkipButtonPressed()
		{
			if (!_isAlreadyDisposing)
			{
				ScheduleDisposal(AssistanceClosedReason.Skipped);
			}
		}

		private void OnBackButtonPressed()
		{
			// DisplayStep ignores index -1, so pressing back on the first step does nothing.
			DisplayStep(_currentStepIndex - 1);
		}

		private void ScheduleDisposal(AssistanceClosedReason closedReason)
		{
			_isAlreadyDisposing = true;
			
			StopCanvasFixUpdate();
			
			this.Listeners().RemoveAll(); //Remove all listeners to avoid rewards to be given before animation ends

			// The callback is optional and is null when Set was called without one.
			Action<AssistanceClosedReason> callback = Model.AssistanceDispalyedCallback;
			if (callback != null)
			{
				callback(closedReason);
			}

			// Only playables flagged to play on widget initialization are reversed; each calls
			// OnBackwardsPlayableCompleted when done.
			PlayableMoonshots[] playables = _layoutInstance.GetComponentsInChildren<PlayableMoonshots>();
			var playablesToPlayBackwards = new List<PlayableMoonshots>();
			for (var i = 0; i < playables.Length; i++)
			{
				PlayableMoonshots playable = playables[i];
				if (playable.ShouldPlayOnWidgetInitialized)
				{
					playablesToPlayBackwards.Add(playable);
				}
			}

			if (!playablesToPlayBackwards.Empty())
			{
				// The count is set before any PlayBackward call, so the countdown in
				// OnBackwardsPlayableCompleted starts from the full total.
				_playablesToPlayBackwardsCount = playablesToPlayBackwards.Count;
				for (var i = 0; i < playablesToPlayBackwards.Count; i++)
				{
					PlayableMoonshots playable = playablesToPlayBackwards[i];
					playable.PlayBackward(OnBackwardsPlayableCompleted);
				}
			}
			else
			{
				// With nothing to reverse, the widget closes immediately.
				base.Close();
			}
		}

		public override void Close()
		{
			// Routes external close requests through the same disposal path, reporting Skipped.
			if (!_isAlreadyDisposing)
			{
				ScheduleDisposal(AssistanceClosedReason.Skipped);
			}
		}

		private void OnBackwardsPlayableCompleted()
		{
			_playablesToPlayBackwardsCount -= 1;
			if (_playablesToPlayBackwardsCount <= 0)
			{
				base.Close();
			}
		}

		private string GetColorImageString(AssistanceMessagePose pose)
		{
			switch (pose)
			{
				case AssistanceMessagePose.Greeting:
				default:
					return _greetingSprite.name;
			}
		}
	}
}
