/*
 * Spawns one image slot into the footer layout, always with the fixed sprite id
 * "exclamation_point" rather than any symbol that was chosen.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

public class ChooseAllianceSymbolFooter : Widget<WidgetParameters> {
	
	[SerializeField, SlotConstrain(typeof(ImageWidget))]
	protected ImageSlotContent SelectedSymbol;

	protected override IPromise InitializeData() {
		
		SelectedSymbol.Parameters.SpriteId = "exclamation_point";
		return Promise.All(
			SpawnContentInLayout(SelectedSymbol, SelectedSymbol.Parameters)
		);
	}
}
