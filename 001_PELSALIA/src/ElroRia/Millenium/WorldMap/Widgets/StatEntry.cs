/*
 * Fills a list entry with a stat icon, count, title, description and button from its
 * StatEntryParameters model. Each pass copies the model into the child slots' parameters through
 * UpdateComponentsParameters. At initialization those parameters are used to spawn the child
 * widgets, and on a data change they are pushed into the already spawned widgets. Titles,
 * descriptions and button texts use their localization key instead of their literal text when a
 * key is set. Any slot whose resolved text is null or empty is hidden once the entry is
 * initialized and again after each update.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium;
using ElroRia;
using ElroRia.Millenium.WorldMap.Widgets;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.WorldMap.Widgets
{
    [System.Serializable]
    public class StatEntryParameters : WidgetParameters
	{
		public Sprite StatIconSprite;
		public string StatIconSpriteId;
		public ColorReference StatIconColor;
		public string StatCount;

        [Space(10)]
		public string Title;
		/// <summary>
		/// When set, this replaces Title with localized text; the same holds for each key paired
		/// with a literal string below.
		/// </summary>
		public LocalizationKey TitleKey;
		public TextStyleConfig TitleStyleConfig;
		public string Description;
		public LocalizationKey DescriptionKey;

        [Space(10)]
		public string ButtonText;
		public LocalizationKey ButtonKey;
		public Sprite ButtonInlineSprite;
		public string ButtonInlineSpriteId;
		public string ButtonInlineText;
		public LocalizationKey ButtonInlineKey;
        public System.Action ButtonAction;
		/// <summary>
		/// Defaults to true, so the button is enabled unless the model turns it off.
		/// </summary>
		public bool ButtonIsEnabled = true;
    }

	[System.Serializable]
	public class StatEntrySlotContent : SlotContent
	{
		public StatEntryParameters Parameters = new StatEntryParameters();
	}

    public class StatEntry : ListEntry<StatEntryParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent Icon;
		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent AmountText;
		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent TitleText;
		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent DescriptionText;
		[SerializeField]
		[SlotConstrain(typeof(DefaultButtonWidget))]
		protected DefaultButtonSlotContent Button;

		private string _defaultIconId;
		private LocalizationSystem _localizationSystem;

		protected override void Awake()
		{
			// Captures the sprite id set on the Icon slot in the inspector before any model
			// overwrites it. UpdateComponentsParameters falls back to it when the model gives
			// neither a sprite nor an id.
			_defaultIconId = Icon.Parameters.SpriteId;
			_localizationSystem = Systems.Get<LocalizationSystem>();

			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			UpdateComponentsParameters();

			return Promise.All(
				base.InitializeData(),
				SpawnContentInLayout(Icon, Icon.Parameters),
				SpawnContentInLayout(AmountText, AmountText.Parameters),
				SpawnContentInLayout(TitleText, TitleText.Parameters),
				SpawnContentInLayout(DescriptionText, DescriptionText.Parameters),
				SpawnContentInLayout(Button, Button.Parameters)
			).Then(PostInit);
		}

		protected void PostInit()
		{
			// Preserve aspect is switched on only after spawning, because the ImageWidget instance
			// exists only then; Dispose switches it back off.
			Icon.As<ImageWidget>().SetPreserveAspect(true);
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			// Empty slots are hidden only once initialization is done and the children have been
			// spawned into the layout.
			HideEmptySlots();
		}

		public override void Dispose()
		{
			Model = null;
			Icon.As<ImageWidget>().SetPreserveAspect(false);
			base.Dispose();
		}

		protected override IPromise OnDataChanged()
		{
			UpdateComponentsParameters();
			UpdateComponentsData();

			return base.OnDataChanged();
		}

		private string Text(string text, LocalizationKey key)
		{
			// A non-null key always wins, even if the literal text is set: Title "Gold" with a
			// TitleKey shows the localized text for the key.
			return key != null ? _localizationSystem.Text(key.Key) : text;
		}

		private void HideIfNullOrEmpty(string text, LocalizationKey key, SlotContent slotContent)
		{
			// This checks the resolved text, so a key whose localized text is empty also hides the
			// slot.
			_layoutInstance.GetSlot(slotContent).gameObject.SetActive(!string.IsNullOrEmpty(Text(text, key)));
		}

		private void HideIfNullOrEmpty(string text, SlotContent slotContent)
		{
			_layoutInstance.GetSlot(slotContent).gameObject.SetActive(!string.IsNullOrEmpty(text));
		}

		private void HideEmptySlots()
		{
			HideIfNullOrEmpty(Model.Title, Model.TitleKey, TitleText);
			HideIfNullOrEmpty(Model.Description, Model.DescriptionKey, DescriptionText);
			HideIfNullOrEmpty(Model.ButtonText, Model.ButtonKey, Button);
			// The count has no key, so its raw string alone decides visibility.
			HideIfNullOrEmpty(Model.StatCount, AmountText);
		}

		private void UpdateComponentsParameters()
		{
			// Icon source priority is a sprite object first (its name becomes the id), then a
			// sprite id, then the inspector default captured in Awake. In the last two cases the
			// sprite is cleared so that a previous one does not linger.
			if (Model.StatIconSprite != null)
			{
                Icon.Parameters.Sprite = Model.StatIconSprite;
                Icon.Parameters.SpriteId = Model.StatIconSprite.name;
			}
			else if (!string.IsNullOrEmpty(Model.StatIconSpriteId))
			{
                Icon.Parameters.Sprite = null;
                Icon.Parameters.SpriteId = Model.StatIconSpriteId;
			}
			else
			{
                Icon.Parameters.Sprite = null;
                Icon.Parameters.SpriteId = _defaultIconId;
			}

			// Color and title style are overwritten only when the model supplies them. Otherwise
			// the values already in the slot parameters stay, including any set by an earlier
			// model.
			if (Model.StatIconColor != null)
			{
				Icon.Parameters.Color = Model.StatIconColor;
			}

            Icon.Parameters.ImageType = Image.Type.Simple;
            AmountText.Parameters.Text = Model.StatCount;

            TitleText.Parameters.Text = Text(Model.Title, Model.TitleKey);
            if (Model.TitleStyleConfig != null)
            {
                TitleText.Parameters.TextStyle = Model.TitleStyleConfig;
            }
            DescriptionText.Parameters.Text = Text(Model.Description, Model.DescriptionKey);

            Button.Parameters.LocalizedText = Text(Model.ButtonText, Model.ButtonKey);
            Button.Parameters.Action = Model.ButtonAction;

            Button.Parameters.OptionalInlineIcon = Model.ButtonInlineSprite;
            if (Model.ButtonInlineSprite == null && !string.IsNullOrEmpty(Model.ButtonInlineSpriteId))
            {
            }
            Button.Parameters.OptionalInlineText = Text(Model.ButtonInlineText, Model.ButtonInlineKey);

            Button.Parameters.Enabled = Model.ButtonIsEnabled;
        }

		private void UpdateComponentsData()
		{
			Icon.As<ImageWidget>().UpdateData(Icon.Parameters);
			AmountText.As<LabelWidget>().UpdateData(AmountText.Parameters);
			TitleText.As<LabelWidget>().UpdateData(TitleText.Parameters);
            DescriptionText.As<LabelWidget>().UpdateData(DescriptionText.Parameters);
            Button.As<DefaultButtonWidget>().UpdateData(Button.Parameters);

            // Visibility is recomputed after every update because a new model can empty or fill
            // any of the texts.
            HideEmptySlots();
		}
	}
}
