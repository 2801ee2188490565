using System;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Toggle button with a text and an icon: each click flips its value, shows the _on or _off
	/// image for it and passes the new value to the parameters' action.
	/// </summary>
	public class BasicToggleButtonWidget : ButtonWidgetBase<BasicToggleButtonParameters>
	{
		[SerializeField]
		private Image _on;
		[SerializeField]
		private Image _off;
		[SerializeField, SerializedInterface(typeof(IStyledTextComponent))]
		private UnityEngine.Object _text;
		[SerializeField]
		private Image _icon;

		private bool _currentValue;

		/// <summary>
		/// Setting it only changes the images; the action is not invoked.
		/// </summary>
		public bool CurrentValue
		{
			get { return _currentValue; }
			set
			{
				_currentValue = value;
				_on.enabled = _currentValue;
				_off.enabled = !_currentValue;
			}
		}

		public override void OnInitialized()
		{
			ApplyParameters(Model);
			base.OnInitialized();
		}

		/// <summary>
		/// The value goes back to StartingValue; a localization key wins over the literal text.
		/// </summary>
		public override void ApplyParameters(BasicToggleButtonParameters parameters)
		{
			base.ApplyParameters(parameters);
			CurrentValue = parameters.StartingValue;
			SetText(parameters.LocId != null ? parameters.LocId.Text() : parameters.LocalizedText);
			if (_icon != null)
			{
				_icon.enabled = parameters.Icon != null;
				_icon.sprite = parameters.Icon;
			}

			SetAction(parameters.Action != null ? () => { parameters.Action(_currentValue); } : null);
		}

		protected override IPromise OnDataChanged()
		{
			ApplyParameters(Model);
			return base.OnDataChanged();
		}

		public void SetText(string text)
		{
			if (_text != null)
			{
				((IStyledTextComponent)_text).Active = !string.IsNullOrEmpty(text);
				((IStyledTextComponent)_text).Text = text;
			}
		}

		/// <summary>
		/// The value flips before the base click, so the action sees the new value.
		/// </summary>
		protected override void OnClick()
		{
			CurrentValue = !CurrentValue;
			base.OnClick();
		}
	}
}
