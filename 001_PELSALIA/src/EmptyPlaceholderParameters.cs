/*
 * Widget model that holds only a height in layout units.
 */
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Moonshots.Shared;

public class EmptyPlaceholderParameters : IWidgetModel {
	public float Height;
}
