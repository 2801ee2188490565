/*
 * Holds a validity flag and an error text. The text defaults to an empty string, so a valid result
 * needs only the flag.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class CreateAllianceValidationEvent : GameEvent
	{
		public string ErrorText { get; private set; }
		public bool IsValid { get; set; }

		public CreateAllianceValidationEvent Set(bool isValid, string errorText = "")
		{
			IsValid = isValid;
			ErrorText = errorText;

			return this;
		}
	}
}
