/*
 * Drives a task countdown widget. InitializeData spawns two labels and three images, and
 * OnInitialized turns the images into horizontal fills and draws the first state. After that,
 * OnDataChanged or UpdateProgressBar refresh the remaining time, the fills and the description.
 * The primary fill is the elapsed share of the task. The secondary fill runs ahead of it, either
 * by a fixed offset or by a share of the remaining gap chosen through _multiplier. A finished or
 * missing task hides the widget by setting the CanvasGroup alpha to zero.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

namespace ElroRia.Millenium.UI.Widgets.ProgressBars
{
	public class TaskProgressBar : Widget<TaskProgressBarParameters>
	{
		/// <summary>
		/// Sentinel for _multiplier meaning the secondary fill keeps a fixed lead instead of
		/// covering a share of the unfilled remainder.
		/// </summary>
		private const int NO_MULTIPLIER = -1;
		
		[SerializeField, SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent DescriptionLabel;
		
		[SerializeField, SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent RemainingTimeLabel;
		
		[SerializeField, SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent PrimaryProgressBarImage;

		[SerializeField, SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent SecondaryProgressBarImage;

		[SerializeField, SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent BackgroundImage;
		
		/// <summary>
		/// True while the primary description is shown, so UpdateProgressBar only rewrites the
		/// label when the five-second half changes.
		/// </summary>
		public bool _descriptionToggle;
		private CanvasGroup _canvasGroup;
		
		[SerializeField]
		private ColorReference _defaultSecondaryProgressBarColor;
	
		/// <summary>
		/// Lead of the secondary fill as a fraction of the task duration, set by
		/// SetSecondaryProgressbar.
		/// </summary>
		private float _additionalSecondaryFillValue;
		/// <summary>
		/// Otherwise the share of the unfilled remainder the secondary covers: with primary 0.6 and
		/// multiplier 0.5 the secondary reaches 0.6 + 0.4 * 0.5 = 0.8.
		/// </summary>
		private float _multiplier = NO_MULTIPLIER;
	
		protected override IPromise InitializeData()
		{
			// OnDataChanged writes this group's alpha, so it is fetched here.
			_canvasGroup = GetComponent<CanvasGroup>();

			// Resetting both secondary settings makes a reinitialized bar start with no secondary
			// lead.
			_multiplier = NO_MULTIPLIER;
			_additionalSecondaryFillValue = 0f;
			return Promise.All(
				SpawnContentInLayout(DescriptionLabel, DescriptionLabel.Parameters),
				SpawnContentInLayout(RemainingTimeLabel, RemainingTimeLabel.Parameters),
				SpawnContentInLayout(PrimaryProgressBarImage, PrimaryProgressBarImage.Parameters),
				SpawnContentInLayout(SecondaryProgressBarImage, SecondaryProgressBarImage.Parameters),
				SpawnContentInLayout(BackgroundImage, BackgroundImage.Parameters)
				);
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			// The fill method is set before InitializeProgress writes fill amounts, with origin 0
			// so the bars grow from the left edge.
			PrimaryProgressBarImage.As<ImageWidget>().SetTypeToFill(Image.FillMethod.Horizontal, 0);
			SecondaryProgressBarImage.As<ImageWidget>().SetTypeToFill(Image.FillMethod.Horizontal, 0);
			BackgroundImage.As<ImageWidget>().SetTypeToFill(Image.FillMethod.Horizontal, 0);
			
			InitializeProgress();
		}

		private void InitializeProgress()
		{
			if (Model != null && Model.TaskModel != null)
			{
				// Assuming that the time left is already at the correct value
				SetDescriptionText();
				RemainingTimeLabel.As<LabelWidget>().SetText(Model.TaskModel.SecondsLeft.ToTimeString());
				var primaryWidget = PrimaryProgressBarImage.As<ImageWidget>();
				// Elapsed share of the duration: a 100 s task with 25 s left gives 0.75.
				primaryWidget.FillAmount = (float) (Model.TaskModel.SecondsDuration - Model.TaskModel.SecondsLeft) / Model.TaskModel.SecondsDuration;
				if (Model.ShowSecondaryProgressBar)
				{
					var secondaryWidget = SecondaryProgressBarImage.As<ImageWidget>();
					// The secondary starts level with the primary and is only activated here, so
					// it stays hidden unless ShowSecondaryProgressBar is set.
					secondaryWidget.FillAmount = primaryWidget.FillAmount;
					secondaryWidget.gameObject.SetActive(true);
				}
			}
		}

		private void UpdateProgress()
		{
			if (Model != null && Model.TaskModel != null && Model.TaskModel.SecondsLeft>=0)
			{
				var primaryWidget = PrimaryProgressBarImage.As<ImageWidget>();
				var secondaryWidget = SecondaryProgressBarImage.As<ImageWidget>();
                if (primaryWidget == null || secondaryWidget == null)
                {
                    return;
                }
				// Get the difference between both bars if not 0 to set the same amount when the bar reset
				float differenceBetweenBars = secondaryWidget.FillAmount - primaryWidget.FillAmount;
	
				SetDescriptionText();
				LabelWidget remainingLabel = RemainingTimeLabel.As<LabelWidget>();
				if (remainingLabel != null)
				{
					// Assuming that the time left is already at the correct value
					RemainingTimeLabel.As<LabelWidget>().SetText(Model.TaskModel.SecondsLeft.ToTimeString());
				}
				primaryWidget.FillAmount = (float)(Model.TaskModel.SecondsDuration - Model.TaskModel.SecondsLeft) / Model.TaskModel.SecondsDuration;
				// The int cast truncates, so any multiplier above -2 up to -1 counts as no
				// multiplier. Without one, the old lead is kept: a secondary at 0.5 over a primary
				// at 0.4 becomes 0.55 when the primary moves to 0.45.
				if((int)_multiplier == NO_MULTIPLIER)
					secondaryWidget.FillAmount = primaryWidget.FillAmount + differenceBetweenBars;
				else
					secondaryWidget.FillAmount = primaryWidget.FillAmount + ((1f - primaryWidget.FillAmount) * _multiplier);
			}
		}

		public void SetDescriptionText()
		{
			// Shows the primary text in the first five seconds of each ten-second window of
			// Time.time and the secondary text in the rest: 13.2 gives 3 and the primary, 17.9
			// gives 7 and the secondary.
			_descriptionToggle = (long) (Time.time % 10) < 5;
			LabelWidget descriptionWidget = DescriptionLabel.As<LabelWidget>();
			if (descriptionWidget != null)
			{
				descriptionWidget.SetText(_descriptionToggle
					? Systems.Get<LocalizationSystem>().Text(Model.PrimaryDescription)
					: Systems.Get<LocalizationSystem>().Text(Model.SecondaryDescription));
			}
		}

		public void UpdateProgressBar()
		{
			// Without an OriginalModel nothing is drawn and only a warning is logged.
			if (OriginalModel != null)
			{
				if (Model.TaskModel == null || Model.TaskModel.SecondsLeft < 0)
				{
					return;
				}
				
				// The remaining time comes from FinishTime against the local clock, clamped at
				// zero, so the fills move between model updates while the label below still shows
				// SecondsLeft.
				float secondsLeft = Math.Max((float) ((Model.TaskModel.FinishTime - DateTime.Now).TotalSeconds), 0f);
				float secondsDuration = Model.TaskModel.SecondsDuration;
				float progressValue = (secondsDuration - secondsLeft) / secondsDuration;
				float normalizedValue = progressValue;
				// For a 100 s task with 25 s left and an additional fill of 0.1, progress is 0.75
				// and the secondary is 0.85.
				float secondaryNewValue = (int)_multiplier == NO_MULTIPLIER ? progressValue + _additionalSecondaryFillValue : normalizedValue + ((1f - normalizedValue) * _multiplier);
				LabelWidget timerWidget = RemainingTimeLabel.As<LabelWidget>();
				if (timerWidget != null)
				{
					timerWidget.SetText(Model.TaskModel.SecondsLeft.ToTimeString());
				}

				var secondsToggle = (int) Time.time % 10;
				// Rewrites the description only when the current five-second half differs from the
				// stored toggle.
				if (secondsToggle < 5 != _descriptionToggle)
				{
					SetDescriptionText();
				}

				ImageWidget secondaryProgressBar = SecondaryProgressBarImage.As<ImageWidget>();
				if (secondaryProgressBar != null)
				{
					// The default color is applied on every tick, so another color set on this
					// image lasts only until the next update.
					secondaryProgressBar.SetColor(_defaultSecondaryProgressBarColor);
					secondaryProgressBar.FillAmount = secondaryNewValue;
				}

				ImageWidget primaryProgressBar = PrimaryProgressBarImage.As<ImageWidget>();
				if (primaryProgressBar != null)
				{
					primaryProgressBar.FillAmount = normalizedValue;
				}
			}
			else
			{
				Debug.LogWarning("Still updating after dispose", this);
			}
		}
	
		protected override IPromise OnDataChanged()
		{
			if (Model.TaskModel != null)
			{
				if (Model.TaskModel.IsFinished)
				{
					//If the task is finished we hide the progressbar until we get a confirmation of the backend that the task has actually finished (this is to prevent idle time where the status is "finished" but won't actually be completed for another seconds)
					RemoveListeners();
					_canvasGroup.alpha = 0f;
				}
				else
				{
					//Otherwise we continue to update the amount remaining time and the progressbar
					_canvasGroup.alpha = 1f;
					UpdateProgress();
				}
			}
			else
			{
				// With no task at all the widget is hidden and stops reacting to language changes,
				// as for a finished task.
				RemoveListeners();
				_canvasGroup.alpha = 0f;
			}
			return base.OnDataChanged();
		}

		public void SetSecondaryProgressbar(float value)
		{
			_multiplier = NO_MULTIPLIER;
			// Converts a lead in seconds to a fill fraction: 30 s on a 120 s task adds 0.25 to the
			// primary fill.
			_additionalSecondaryFillValue = value / Model.TaskModel.SecondsDuration;
			SecondaryProgressBarImage.As<ImageWidget>().FillAmount = PrimaryProgressBarImage.As<ImageWidget>().FillAmount + _additionalSecondaryFillValue;
		}

		public void SetSecondaryProgressbarByMultiplier(float value)
		{
			_multiplier = value;
			// SecondsLeft over SecondsDuration equals one minus an up-to-date primary fill: 40 s
			// left of 100 s with value 0.5 adds 0.2 to a primary of 0.6.
			float fillValue = ((float)Model.TaskModel.SecondsLeft / (float)Model.TaskModel.SecondsDuration) * value;
			SecondaryProgressBarImage.As<ImageWidget>().FillAmount = PrimaryProgressBarImage.As<ImageWidget>().FillAmount + fillValue;
		}

		public void SetPrimaryFillColor(ColorReference color)
		{
			PrimaryProgressBarImage.As<ImageWidget>().SetColor(color);
		}

		public void SetBackgroundColor(ColorReference color)
		{
			BackgroundImage.As<ImageWidget>().SetColor(color);
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			// Language changes re-localize the description until RemoveListeners runs for a
			// finished or missing task.
			EventsManager.AddListener<LanguageChangedEvent>(OnLanguageChanged);
		}
	
		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			EventsManager.RemoveListener<LanguageChangedEvent>(OnLanguageChanged);
		}
	
		private void OnLanguageChanged(LanguageChangedEvent eventData)
		{
			SetDescriptionText();
		}

		public override void Dispose()
		{
			ImageWidget secondaryProgressBar = SecondaryProgressBarImage.As<ImageWidget>();
			// Once deactivated here, only InitializeProgress with ShowSecondaryProgressBar turns
			// the secondary bar on again.
			if (secondaryProgressBar.isActiveAndEnabled)
			{
				secondaryProgressBar.gameObject.SetActive(false);
			}
			base.Dispose();
		}
	}
}
