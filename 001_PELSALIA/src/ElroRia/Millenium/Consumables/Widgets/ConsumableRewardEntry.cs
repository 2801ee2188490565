/*
 * Fills one row of a consumable reward list with a background sprite chosen by highlight state, a
 * consumable icon, the item's localized long name and a formatted amount. InitializeData builds
 * the slot parameters from the model and spawns all four slots together with the base content.
 * ApplyParameters writes the same values straight into the widgets that already exist, so the row
 * can show a different item without spawning again. The text label gets rich text switched on
 * after initialization and off again on disposal.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.UI.Widgets;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets
{
	public class ConsumableRewardEntry : ListEntry<ConsumableRewardEntryParameters>
	{
		[SerializeField, SlotConstrain(typeof(ConsumableIconEntry))]
		protected SlotContent Icon;
		[SerializeField, SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Text;
		[SerializeField, SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Amount;
		[SerializeField, SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent Background;
		[SerializeField]
		protected LocalizationKey AmmountFormat;
		[SerializeField]
		protected ScriptableString Section;
		[SerializeField]
		private Sprite _highLightSprite;
		[SerializeField]
		private Sprite _defaultSprite;

		/// <summary>
		/// Reused for every update; only ItemId is written, in both InitializeData and
		/// ApplyParameters, before it is handed to the icon slot.
		/// </summary>
		ItemParameters _IconParameters = new ItemParameters();
		protected override IPromise InitializeData()
		{
			// An item id of -1 marks an empty row: the promise resolves at once and nothing is
			// spawned, not even the base content.
			if (Model.ItemId == -1)
			{
				return Promise.Resolved();
			}

			Background.Parameters.SpriteId = Model.IsHighLight ? _highLightSprite.name : _defaultSprite.name;
			Text.Parameters.Text = Systems.Get<ConsumablesSystem>().GetLocalizedLongName(Model.ItemId, Section.Data);
			// A zero or negative amount leaves the label empty instead of formatting it, e.g. 0
			// gives an empty string while 5 is passed to the format key.
			Amount.Parameters.Text = Model.Amount > 0 ? AmmountFormat.Text(Model.Amount) : string.Empty;

			_IconParameters.ItemId = Model.ItemId;

			// The spawns run in parallel, and the returned promise settles once all of them have
			// finished.
			return Promise.All(
				base.InitializeData(),
				SpawnContentInLayout(Background, Background.Parameters),
				SpawnContentInLayout(Icon, _IconParameters),
				SpawnContentInLayout(Text, Text.Parameters),
				SpawnContentInLayout(Amount, Amount.Parameters));
		}

		/// <summary>
		/// Values are read from Model rather than from the argument, which only reaches the base
		/// call at the end.
		/// </summary>
		public override void ApplyParameters(ConsumableRewardEntryParameters parameters)
		{
			Text.Parameters.Text = Systems.Get<ConsumablesSystem>().GetLocalizedLongName(Model.ItemId, Section.Data);
			Text.As<LabelWidget>().ApplyParameters(Text.Parameters);

			Amount.Parameters.Text = Model.Amount > 0 ? AmmountFormat.Text(Model.Amount) : string.Empty;
			Amount.As<LabelWidget>().ApplyParameters(Amount.Parameters);

			_IconParameters.ItemId = Model.ItemId;
			Icon.As<ConsumableIconEntry>().UpdateData(_IconParameters);

			Background.Parameters.SpriteId = Model.IsHighLight ? _highLightSprite.name : _defaultSprite.name;
			Background.As<ImageWidget>().SetSprite(Background.Parameters.SpriteId);
			base.ApplyParameters(parameters);
		}

		public override void OnInitialized()
		{
			base.OnInitialized();

			// The null check skips the call when the slot holds no label widget.
			var textWidget = Text.As<LabelWidget>();
			if (textWidget != null)
			{
				textWidget.SetRichText(true);
			}
		}

		public override void Dispose()
		{
			var textWidget = Text.As<LabelWidget>();
			if (textWidget != null)
			{
				textWidget.SetRichText(false);
			}

			base.Dispose();
		}
	}

	/// <summary>
	/// Row model: ItemId comes from the base type, an Amount of 0 hides the amount label, and
	/// IsHighLight selects the highlight sprite.
	/// </summary>
	public class ConsumableRewardEntryParameters : ItemAndActionParameters
	{
		public int Amount;
		public bool IsHighLight;

		public ConsumableRewardEntryParameters(int itemId, int amount, bool isHighlight)
		{
			ItemId = itemId;
			Amount = amount;
			IsHighLight = isHighlight;
		}

		/// <summary>
		/// Amount starts at zero, so the amount label stays empty unless it is set later.
		/// </summary>
		public ConsumableRewardEntryParameters()
		{
			Amount = 0;
		}
	}
}
