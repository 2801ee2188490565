/*
 * Collects the create-alliance choices and tracks whether name and tag are valid. Each validate
 * call either stores the value or clears it and records the error. It then invokes that field's
 * callback and sends a CreateAllianceValidationEvent with the overall result. The form counts as
 * valid only while both fields last reported valid.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets.CreateAlliance
{
	public class CreateAllianceValidator
	{
		public string Name { get; private set; }
		public int IconWodId { get; set; }
		public string Description { get; set; }
		public string Tag { get; private set; }
		public int Language { get; set; }

		/// <summary>
		/// Error for the next failure event; the entry widgets seed it and each failing call
		/// overwrites it.
		/// </summary>
		public string CurrentError;

		public Action<bool> AllianceNameValid;
		public Action<bool> AllianceTagValid;

		private bool _chooseName;
		private bool _chooseTag;
		private string _nameError;
		private string _tagError;

		public void ValidateAllianceName(bool isValid, string name, string errorText)
		{
			if (isValid)
			{
				_chooseName = true;
				// A success leaves _nameError as it was; it is read only while the name is
				// invalid.
				Name        = name;
			}
			else
			{
				_chooseName   = false;
				Name          = string.Empty;
				CurrentError = errorText;
				_nameError   = errorText;
			}

			AllianceNameValid?.Invoke(isValid);
			ValidateCreateAlliance();
		}

		public void ValidateAllianceTag(bool isValid, string tag, string errorText)
		{
			if (isValid)
			{
				_chooseTag = true;
				Tag        = tag;
			}
			else
			{
				_chooseTag   = false;
				Tag          = string.Empty;
				CurrentError = errorText;
				_tagError    = errorText;
			}

			AllianceTagValid?.Invoke(isValid);
			ValidateCreateAlliance();
		}

		private void ValidateCreateAlliance()
		{
			if (_chooseName && _chooseTag)
				EventsManager.SendEvent(new CreateAllianceValidationEvent().Set(true, string.Empty));
			else
			{
				EventsManager.SendEvent(new CreateAllianceValidationEvent().Set(false,
					string.IsNullOrEmpty(CurrentError) ? (_chooseName ? _tagError : _nameError) : CurrentError));
				// Cleared after sending; a later failure without its own error falls back to the
				// last error of the field that is still invalid.
				CurrentError = string.Empty;
			}
		}
	}
}
