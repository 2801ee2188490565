/*
 * Heading label for a symbol category. At initialization Model.Title goes into the label as
 * localized text. SetLocalizedText later replaces the text with an already-localized string
 * through SetTextRaw, and it needs the label slot to be spawned first.
 */
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol
{
	public class AllianceSymbolCategoryTitle: Widget<AllianceSymbolCategoryTitleParameters>
	{
		#region Serialized Fields
		
		[SerializeField][SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Title;
		#endregion

		protected override IPromise InitializeData()
		{
			Title.Parameters.LocalizedText = Model.Title;
			
			return SpawnContentInLayout(Title, Title.Parameters);
		}

		public void SetLocalizedText(string localizedText)
		{
			Title.As<LabelWidget>().SetTextRaw(localizedText);
		}
	}
}
