/*
 * Renders one statistics row: a text label plus a display widget, where the model chooses both the
 * widget and its parameters.
 */
namespace ElroRia.Millenium.Units.Widgets.Statistics {
	using ElroRia.Moonshots.Shared;
	using UnityEngine;

	public class StatisticsDisplayEntry : ListEntry<StatisticsDisplayEntryParameters> {
		[SerializeField][SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent StatLabelContent;

		[SerializeField][SlotConstrain(typeof(Widget))]
		protected LabelSlotContent StatDisplaySlotContent;
		
		protected override IPromise InitializeData() {
			StatLabelContent.Parameters.Text = Model.LabelText;
			// The slot content comes from the model rather than the prefab, so each row can host a
			// different widget type. That widget is then spawned with the model's own parameters.
			StatDisplaySlotContent.Content = Model.StatDisplayWidget;
			
			return Promise.All(
				base.InitializeData(),
				SpawnContentInLayout(StatLabelContent, StatLabelContent.Parameters),
				SpawnContentInLayout(StatDisplaySlotContent, Model.StatDisplayParameters)
			);
		}
    }
}
