/*
 * Shows one language as a button, a label and a check mark. Pressing the button raises selection.
 * UpdateState then shows the check mark and the active color when the entry is selected, or hides
 * the mark and uses the inactive color when it is not.
 */
using System;
using ElroRia.Millenium.Alliance.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Quest.Widgets
{
	public class AllianceLanguageEntry: ListEntry<AllianceLanguageEntryParameters>
	{
		[SerializeField][SlotConstrain(typeof(ExpandingButton))]
		protected ExpandingButtonSlotContent Button;
		
		[SerializeField][SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Text;
		
		[SerializeField][SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent CheckMark;

		[SerializeField] private ColorReference _activeColor;
		[SerializeField] private ColorReference _inactiveColor;
		
		
		#region Overrides
		protected override IPromise InitializeData()
		{
			Button.Parameters.Action = OnEntryButton;
			Text.Parameters.Text = Model.Text;
			
			return Promise.All(
				SpawnContentInLayout(Button, Button.Parameters),
				SpawnContentInLayout(Text, Text.Parameters),
				SpawnContentInLayout(CheckMark, CheckMark.Parameters)
			);
		}
		#endregion
		#region Private Methods
		private void OnEntryButton()
		{
			RaiseSelected();
		}

		protected override void UpdateState()
		{
			base.UpdateState();
			if (IsSelected)
			{
				CheckMark.As<ImageWidget>().Visible = true;
				Text.As<LabelWidget>().SetColor(_activeColor.Value);
				// This runs on every UpdateState while the entry is selected, so the owner may get
				// the same id more than once.
				Model.OnEntrySelected?.Invoke(Model.EntryId);
			}
			else
			{
				CheckMark.As<ImageWidget>().Visible = false;
				Text.As<LabelWidget>().SetColor(_inactiveColor.Value);
			}
		}
	#endregion
	}
}
