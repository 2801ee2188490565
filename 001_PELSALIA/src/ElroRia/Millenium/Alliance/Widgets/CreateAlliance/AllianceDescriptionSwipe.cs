/*
 * Lets the player page through a list of description templates for a new alliance, using left and
 * right arrow buttons and one indicator image per template. InitializeData spawns the indicator
 * list, the arrows and the label. The label starts with template 0, filled in with the validator's
 * alliance name and the player's name, and that text is also written to the shared validator's
 * Description. CurrentTemplateIndex is the shared state: each arrow click moves it by one,
 * recolors the old and new indicator, rewrites the description and hides any arrow that would step
 * past an end. A validation event re-renders the current template when the validator's Name
 * differs from the one stored at the last refresh.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Network;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Alliance.Widgets.CreateAlliance
{
	public class AllianceDescriptionSwipe : Widget<CreateAllianceEntryParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent Indicator;

		[SerializeField]
		protected List<LocalizationKey> DescriptionTemplates = new List<LocalizationKey>();

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent Text;

		[SerializeField]
		[SlotConstrain(typeof(ExpandingButton))]
		protected ExpandingButtonSlotContent LeftButton;

		[SerializeField]
		[SlotConstrain(typeof(ExpandingButton))]
		protected ExpandingButtonSlotContent RightButton;

		[SerializeField]
		private ImageParameters _indicatorIcon;

		[SerializeField]
		private ColorReference _activeIconColor;

		/// <summary>
		/// Index into both DescriptionTemplates and the indicator entries; the click handlers keep
		/// it between 0 and Count - 1.
		/// </summary>
		protected int CurrentTemplateIndex;

		protected string PlayerName;

		/// <summary>
		/// Holds the validator's Name from the last event-driven refresh, so repeated events for an
		/// unchanged name don't rewrite the text.
		/// </summary>
		private string _updatedIndex;

		protected override IPromise InitializeData()
		{
			CurrentTemplateIndex = 0;
			// One indicator entry per template, so entry i lines up with template i.
			Indicator.Parameters.EntriesParameters = GetEntryParameters();
			LeftButton.Parameters.Action = OnButtonLeftClicked;
			RightButton.Parameters.Action = OnButtonRightClicked;
			PlayerName = Systems.Get<global::PELSALIA.Millennium.AccountSystem>().PlayerName;

			return Promise.All(SpawnContentInLayout(Indicator, Indicator.Parameters),
				SpawnContentInLayout(LeftButton, LeftButton.Parameters),
				SpawnContentInLayout(RightButton, RightButton.Parameters),
				SpawnText());
		}

		protected virtual IPromise SpawnText()
		{
			// Needs at least one template; an empty DescriptionTemplates list throws here.
			var text = DescriptionTemplates[0].Text(Model.CreateAllianceValidator.Name, PlayerName);
			Text.Parameters.Text             = text;
			// Stores the default text in the validator, so a description exists even if the player
			// never swipes.
			Model.CreateAllianceValidator.Description = text;
			return SpawnContentInLayout(Text, Text.Parameters);
		}

		private List<object> GetEntryParameters()
		{
			var parameters = new List<ImageParameters>();
			for (var i = 0; i < DescriptionTemplates.Count; i++)
			{
				parameters.Add(new ImageParameters
				{
					FillCenter = _indicatorIcon.FillCenter,
					Color      = _indicatorIcon.Color,
					SpriteId   = _indicatorIcon.SpriteId,
					Sprite     = _indicatorIcon.Sprite
				});
			}

			// Each entry gets its own ImageParameters copy of the four icon fields, cast to object
			// to fit EntriesParameters.
			return parameters.ConvertAll(imageParameter => (object)imageParameter);
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			this.Listeners()
			    .Add<global::PELSALIA.Millennium.CreateAllianceValidationEvent>(OnCreateAllianceValidationEvent);
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			this.Listeners().RemoveAll();
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			var list = Indicator.As<EntryList>();
			// Runs in OnInitialized because the entry widgets exist only after the spawn promises
			// resolve.
			for (var i = 0; i < DescriptionTemplates.Count; i++)
				((ImageWidget)list.GetEntryWidget(i))
				    .SetPreserveAspect(true);

			((ImageWidget)Indicator.As<EntryList>().GetEntryWidget(0)).SetColor(_activeIconColor);
			// At index 0 the left arrow hides; with a single template both arrows hide.
			UpdateArrowButtonVisibility();
		}

		private void OnButtonRightClicked()
		{
			// With 3 templates, index 2 is the last one, so a right click there does nothing.
			if (CurrentTemplateIndex < DescriptionTemplates.Count - 1)
				UpdateIndicatorState(1);
		}

		private void OnButtonLeftClicked()
		{
			if (CurrentTemplateIndex > 0)
				UpdateIndicatorState(-1);
		}

		private void UpdateIndicatorState(int value)
		{
			// Resets the old entry to the base icon color before the index moves, then highlights
			// the new entry; swapping that order would leave two entries highlighted.
			var list = Indicator.As<EntryList>();
			((ImageWidget)list.GetEntryWidget(CurrentTemplateIndex)).SetColor(_indicatorIcon.Color);
			CurrentTemplateIndex += value;
			((ImageWidget)list.GetEntryWidget(CurrentTemplateIndex))
			    .SetColor(_activeIconColor);
			UpdateDescriptionText();
			UpdateArrowButtonVisibility();
		}

		protected virtual void UpdateDescriptionText()
		{
			var text = DescriptionTemplates[CurrentTemplateIndex].Text(Model.CreateAllianceValidator.Name, PlayerName);
			Model.CreateAllianceValidator.Description = text;
			Text.As<LabelWidget>().SetText(text);
		}

		private void UpdateArrowButtonVisibility()
		{
			LeftButton.As<ExpandingButton>().Visible  = CurrentTemplateIndex > 0;
			RightButton.As<ExpandingButton>().Visible = CurrentTemplateIndex < DescriptionTemplates.Count - 1;
		}

		private void OnCreateAllianceValidationEvent(global::PELSALIA.Millennium.CreateAllianceValidationEvent eventData)
		{
			// Refreshes only when the name differs from the one stored at the last refresh.
			if (Model.CreateAllianceValidator.Name != _updatedIndex)
			{
				UpdateDescriptionText();
				_updatedIndex = Model.CreateAllianceValidator.Name;
			}
		}
	}
}
