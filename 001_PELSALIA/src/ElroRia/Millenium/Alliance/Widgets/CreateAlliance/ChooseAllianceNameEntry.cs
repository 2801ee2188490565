/*
 * Checks an alliance name on every input change and reports the result to the shared validator
 * through ValidateAllianceName. It switches the icon between exclamation mark and check mark and
 * updates a characters-left hint. For players already in an alliance, it also shows the current
 * name. The field starts with the exclamation icon and the no-input error, so the form counts as
 * unfilled until the player types. ChooseAllianceTagEntry reuses this setup and overrides only
 * GetCurrentName and OnInputChanged.
 */
using System.Text.RegularExpressions;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Alliance.Widgets.CreateAlliance
{
	public class ChooseAllianceNameEntry : Widget<CreateAllianceEntryParameters>
	{
		[SerializeField]
		private string _regexPattern = "^[a-zA-Z0-9_]+( [a-zA-Z0-9_]+)*$";

		[SerializeField]
		[SlotConstrain(typeof(SectionTitle))]
		protected SectionTitleSlotContent Title;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent NameValidationHint;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent NameHint;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent CurrentName;

		[SerializeField]
		[SlotConstrain(typeof(InputFieldWidget))]
		protected InputFieldSlotContent Input;

		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent Icon;

		[SerializeField]
		protected int CharacterLimit = 20;

		/// <summary>
		/// Built once on first use from the serialized pattern; later changes to _regexPattern are
		/// not picked up.
		/// </summary>
		protected Regex InputValidator
		{
			get
			{
				if (_inputValidator == null)
				{
					_inputValidator = new Regex(_regexPattern);
				}

				return _inputValidator;
			}
		}

		private Regex _inputValidator;

		public LocalizationKey CharactersLeftKey;
		public LocalizationKey SelectValidNameKey;
		public LocalizationKey NoInputKey;

		public LocalizationKey CurrentNameKey;

		[SerializeField]
		protected Sprite CheckMarkIcon;

		[SerializeField]
		protected Sprite ExlamationMarkIcon;

		private LocalizationSystem _localizationSystem;

		protected override IPromise InitializeData()
		{
			_localizationSystem = Systems.Get<LocalizationSystem>();

			Input.Parameters.ContentType        = InputField.ContentType.Custom;
			Input.Parameters.OnValidateAction   = OnInputChanged;
			Icon.Parameters.SpriteId            = ExlamationMarkIcon.name;
			Input.Parameters.CharacterLimit     = CharacterLimit;
			// Before any typing, the hint shows the full limit, e.g. 20.
			NameValidationHint.Parameters.Text = _localizationSystem.Text(CharactersLeftKey, CharacterLimit);

			return Promise.All(
				SpawnContentInLayout(Title, Title.Parameters),
				SpawnContentInLayout(NameValidationHint, NameValidationHint.Parameters),
				SpawnContentInLayout(NameHint, NameHint.Parameters),
				SpawnContentInLayout(Input, Input.Parameters),
				SpawnContentInLayout(Icon, Icon.Parameters),
				SpawnOriginalName());
		}

		protected virtual IPromise SpawnOriginalName()
		{
			// Outside an alliance, the current-name label is not spawned and a resolved promise
			// keeps Promise.All from waiting on it.
			if (Systems.Get<AllianceSystem>().IsPlayerInAlliance())
			{
				CurrentName.Parameters.LocalizedText =
					Systems.Get<LocalizationSystem>().Text(CurrentNameKey, GetCurrentName());
				return SpawnContentInLayout(CurrentName, CurrentName.Parameters);
			}

			return Promise.Resolved();
		}

		protected virtual string GetCurrentName()
		{
			if (Systems.Get<AllianceSystem>().PlayerAlliance != null)
			{
				return Systems.Get<AllianceSystem>().PlayerAlliance.AllianceName;
			}

			return string.Empty;
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			// Seeds the shared error, so if the other field validates first, its event carries the
			// no-input key instead of an empty string.
			Model.CreateAllianceValidator.CurrentError = NoInputKey.Key;
		}

		protected virtual void OnInputChanged(string input)
		{
			// The checks use the trimmed text but the hint counts the raw length: with limit 20, "
			// ab " shows 16 left, and "ab" then fails the length check.
			var trimmedInput = input.Trim();

			NameValidationHint.As<LabelWidget>()
			                  .SetText(_localizationSystem.Text(CharactersLeftKey, CharacterLimit - input.Length));
			// Order of checks: empty gives the no-input key; a pattern mismatch or fewer than 3
			// characters both give the select-valid key.
			if (trimmedInput.Length == 0)
			{
				Icon.As<ImageWidget>().SetSprite(ExlamationMarkIcon.name);
				Model.CreateAllianceValidator.ValidateAllianceName(false, string.Empty, NoInputKey.Key);
			}
			else if (!InputValidator.IsMatch(trimmedInput))
			{
				Icon.As<ImageWidget>().SetSprite(ExlamationMarkIcon.name);
				Model.CreateAllianceValidator.ValidateAllianceName(false, string.Empty, SelectValidNameKey.Key);
			}
			else if (trimmedInput.Length < 3)
			{
				Icon.As<ImageWidget>().SetSprite(ExlamationMarkIcon.name);
				Model.CreateAllianceValidator.ValidateAllianceName(false, string.Empty, SelectValidNameKey.Key);
			}
			else
			{
				Icon.As<ImageWidget>().SetSprite(CheckMarkIcon.name);
				// Stores the trimmed input, the same text the checks above ran on.
				Model.CreateAllianceValidator.ValidateAllianceName(true, trimmedInput, string.Empty);
			}
		}

		public void RefreshInput()
		{
			Input.As<InputFieldWidget>().InputText = string.Empty;
			// Skipped when no label instance exists, as for players who were not in an alliance
			// when spawning.
			if (CurrentName.contentInstance)
			{
				CurrentName.As<LabelWidget>().SetText(CurrentNameKey, GetCurrentName());
			}
		}
	}
}
