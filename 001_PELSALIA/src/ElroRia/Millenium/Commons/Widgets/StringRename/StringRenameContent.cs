/*
 * Shows a title, a text field and an optional error line taken from its parameters, and passes
 * every edit to the model's OnInputChanged callback. ShowErrorMessage and HideErrorMessage write
 * the model's error text first and then refresh through OnDataChanged, so the model and the label
 * stay in step.
 */
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Commons.Widgets.StringRename
{
	public class StringRenameContent : Widget<StringRenameContentParameters>
	{
		public Text Title;

		public InputField InputField;

		public Text ErrorMessage;

		public GameObject ErrorMessageHolder;

		protected override IPromise InitializeData()
		{
			InputField.text = base.Model.InitialInputString;
			InputField.onValueChanged.AddListener(delegate(string value)
			{
				base.Model.OnInputChanged(value);
			});
			SetErrorMessage(base.Model.ErrorMessage);
			Title.text = base.Model.Title;
			return Promise.Resolved();
		}

		/// <summary>
		/// Dropping the listener stops edits from reaching the model callback after the widget is
		/// gone.
		/// </summary>
		protected override void OnDestroy()
		{
			InputField.onValueChanged.RemoveAllListeners();
			base.OnDestroy();
		}

		protected override IPromise OnDataChanged()
		{
			SetErrorMessage(base.Model.ErrorMessage);
			return base.OnDataChanged();
		}

		/// <summary>
		/// The holder is shown only for non-empty text; null or an empty string hides it.
		/// </summary>
		private void SetErrorMessage(string text)
		{
			base.Model.ErrorMessage = text;
			ErrorMessage.text = text;
			ErrorMessageHolder.SetActive(!string.IsNullOrEmpty(text));
		}

		public void ShowErrorMessage(string text)
		{
			base.Model.ErrorMessage = text;
			OnDataChanged();
		}

		public void HideErrorMessage()
		{
			base.Model.ErrorMessage = string.Empty;
			OnDataChanged();
		}

		public string GetCurrentInputString()
		{
			return InputField.text;
		}
	}
}
