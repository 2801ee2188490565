/*
 * Serializable settings for a progress button: style, icon and progress icon with their colors,
 * fill method and a float value; Clone makes a new instance and fills it through CopyFrom.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
	[Serializable]
	public class ProgressButtonParameters : ButtonWidgetBaseParameters
	{
		public DefaultButtonStyleConfig Style;

		public Sprite Icon;

		public ColorReference IconColor;

		public Image.FillMethod FillMethod;

		public Sprite ProgressIcon;

		public ColorReference ProgressIconColor;

		public float Value;

		public ProgressButtonParameters Clone()
		{
			ProgressButtonParameters progressButtonParameters = new ProgressButtonParameters();
			progressButtonParameters.CopyFrom(this);
			return progressButtonParameters;
		}

		/// <summary>
		/// Assigns only the seven fields declared in this class, so inherited fields are not
		/// copied, and Sprite assets end up shared rather than duplicated.
		/// </summary>
		public void CopyFrom(ProgressButtonParameters buttonParameters)
		{
			Style = buttonParameters.Style;
			Icon = buttonParameters.Icon;
			IconColor = buttonParameters.IconColor;
			FillMethod = buttonParameters.FillMethod;
			ProgressIcon = buttonParameters.ProgressIcon;
			ProgressIconColor = buttonParameters.ProgressIconColor;
			Value = buttonParameters.Value;
		}
	}
}
