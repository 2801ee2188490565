/*
 * Sets the LayoutElement's preferred height to the model height, which reserves empty space in a
 * layout.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

public class EmptyPlaceholderWidget : Widget<EmptyPlaceholderParameters> {
	protected override IPromise InitializeData() {
        GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight = Model.Height;
		return Promise.Resolved();
	}
}
