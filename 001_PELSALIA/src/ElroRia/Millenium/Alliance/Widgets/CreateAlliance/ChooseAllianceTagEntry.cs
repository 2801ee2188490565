/*
 * Tag version of the name entry: it shows the current alliance tag and reports through
 * ValidateAllianceTag, keeping the base fields, hint and icon behaviour.
 */
using ElroRia.Millenium.Network;
using ElroRia.Moonshots.Shared;
using UnityEngine.UI;

namespace ElroRia.Millenium.Alliance.Widgets.CreateAlliance
{
	public class ChooseAllianceTagEntry : ChooseAllianceNameEntry
	{
		protected override string GetCurrentName()
		{
			if (Systems.Get<AllianceSystem>().PlayerAlliance != null)
			{
				return Systems.Get<AllianceSystem>().PlayerAlliance.AllianceTag;
			}

			return string.Empty;
		}

		/// <summary>
		/// Unlike the base, it checks the raw input without trimming: " ABC" fails the pattern with
		/// the select-valid key, and a valid tag is stored exactly as typed.
		/// </summary>
		protected override void OnInputChanged(string input)
		{
			NameValidationHint.As<LabelWidget>()
			                  .SetText(Systems.Get<LocalizationSystem>()
			                                  .Text(CharactersLeftKey, CharacterLimit - input.Length));
			if (input.Length == 0)
			{
				Icon.As<ImageWidget>().SetSprite(ExlamationMarkIcon.name);
				Model.CreateAllianceValidator.ValidateAllianceTag(false, string.Empty, NoInputKey.Key);
			}
			else if (!InputValidator.IsMatch(input))
			{
				Icon.As<ImageWidget>().SetSprite(ExlamationMarkIcon.name);
				Model.CreateAllianceValidator.ValidateAllianceTag(false, string.Empty, SelectValidNameKey.Key);
			}
			else if (input.Length < 3)
			{
				Icon.As<ImageWidget>().SetSprite(ExlamationMarkIcon.name);
				Model.CreateAllianceValidator.ValidateAllianceTag(false, string.Empty, SelectValidNameKey.Key);
			}
			else
			{
				Icon.As<ImageWidget>().SetSprite(CheckMarkIcon.name);
				Model.CreateAllianceValidator.ValidateAllianceTag(true, input, string.Empty);
			}
		}
	}
}
