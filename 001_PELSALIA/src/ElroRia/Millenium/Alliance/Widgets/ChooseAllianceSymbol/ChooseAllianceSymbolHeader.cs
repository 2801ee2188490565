/*
 * Shows the symbol picked in Model.SelectedSymbolId and a name label. The sprite id is looked up
 * through AllianceSystem before spawning, so the image slot already carries it when spawned. Both
 * slots are spawned together with Promise.All.
 */
using ElroRia.Millenium.Alliance.Widgets;
using ElroRia.Millenium.Alliance.Widgets.ChooseAllianceSymbol;
using ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.ChooseAllianceSymbol
{
	public class ChooseAllianceSymbolHeader : Widget<ChooseAllianceSymbolScreenParameters>
	{
		#region Serialized Fields
		[SerializeField][SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent SelectedSymbol;
		
		[SerializeField][SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent NameLabel;
		
		#endregion
		
		protected override IPromise InitializeData()
		{
			SelectedSymbol.Parameters.SpriteId = Systems.Get<AllianceSystem>().GetSymbolSpriteById(Model.SelectedSymbolId);
			return Promise.All(
				SpawnContentInLayout(SelectedSymbol, SelectedSymbol.Parameters),
				SpawnContentInLayout(NameLabel, NameLabel.Parameters)
			);
		}
	}
}
