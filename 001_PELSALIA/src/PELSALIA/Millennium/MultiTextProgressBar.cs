/*
 * Serializable data for a progress bar with several labels, a fill value and two colors; the
 * widget class adds nothing to its generic base.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	[Serializable]
	public class MultiTextProgressBarSlotContent : SlotContent
	{
		public MultiTextProgressBarParameters Parameters;
	}

	[Serializable]
	public class MultiTextProgressBarParameters : WidgetParameters
	{
		public List<LabelParameters> Texts;
		public float Value;
		public ColorReference BackgroundColor;
		public ColorReference FillColor;

		/// <summary>
		/// Replaces Texts with a new list holding one label per string, in order.
		/// </summary>
		public void Set(List<string> texts)
		{
			Texts = new List<LabelParameters>();
			for (int i = 0; i < texts.Count; i++)
			{
				Texts.Add(new LabelParameters(){Text = texts[i]});
			}
		}
	}

	public class MultiTextProgressBar : BaseMultiTextProgressBar<MultiTextProgressBarParameters>
	{ }
}
