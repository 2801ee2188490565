/*
 * Shows one reward as an icon plus an amount label. If the reward id resolves to a consumable, a
 * consumable icon entry is shown and the plain image is hidden. Otherwise the image is shown,
 * using a sprite found through the consumables system or the stats metadata. The label is spawned
 * during data initialization, and the icon and text refresh runs when initialization finishes and
 * on every data change. Each icon slot is spawned the first time it is needed and updated in place
 * afterwards.
 */
namespace PELSALIA.Millennium
{
	using System;
	using UnityEngine;
	using ElroRia.Moonshots.Shared;
	using ElroRia.Moonshots.Millenium.Consumables;
	using ElroRia.Millenium.Consumables.Widgets;
	using ElroRia.Millenium.Balancing.Metadata;
	using ElroRia.Millennium.Stats;

	[Serializable]
	public class ScheduledEventRewardItem : Widget<ScheduledEventRewardParameters>
	{
		[SerializeField] [SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent Image;

		[SerializeField] [SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Text;

		[SerializeField] [SlotConstrain(typeof(ConsumableIconEntry))]
		protected SlotContent Item;

		[SerializeField] private LocalizationKey _amountKey;

		private ConsumablesSystem _consumablesSystem;
		private MillenniumStatsSystem _statsSystem;

		protected override void Awake()
		{
			_consumablesSystem = Systems.Get<ConsumablesSystem>();
			_statsSystem = Systems.Get<MillenniumStatsSystem>();
			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			return SpawnContentInLayout(Text, Text.Parameters);
		}

		protected override IPromise OnDataChanged()
		{
			UpdateContents();
			return base.OnDataChanged();

		}

		public override void OnInitialized()
		{
			UpdateContents();
			base.OnInitialized();
		}

		private void UpdateContents()
		{
			// The consumable lookup decides which of the two icon slots is visible, so exactly one
			// of them is spawned or shown.
			var isItem = _consumablesSystem.GetConsumableByWod(Model.Reward.Id) != null;
			UpdateItem(isItem);
			UpdateImage(!isItem);
			UpdateText();
		}

		private void UpdateText()
		{
			Text.Parameters.LocalizedText = _amountKey.Text(Model.Reward.IntegerQuantity);
			Text.As<LabelWidget>().UpdateData(Text.Parameters);
		}

		private void UpdateItem(bool visible)
		{
			var item = Item.As<ConsumableIconEntry>();
			if (visible)
			{
				var itemParameters = new ItemParameters().Set(Model.Reward.Id);
				// A missing widget means the slot was never spawned; the spawn promise here is not
				// awaited.
				if (item == null)
				{
					SpawnContentInLayout(Item, itemParameters);
				}
				else
				{
					item.UpdateData(itemParameters);
					item.Visible = true;
				}
			}
			else if (item != null)
			{
				// A slot that was never spawned needs no hiding, so nothing is done for it.
				item.Visible = false;
			}
		}

		private void UpdateImage(bool visible)
		{
			var image = Image.As<ImageWidget>();
			if (visible)
			{
				//NOTE: Check if we can get the reward as a consumable. Otherwise get from stats metadata.
				Image.Parameters.SpriteId = GetRewardSpriteId(Model.Reward.Id);

				if (image == null)
				{
					SpawnContentInLayout(Image, Image.Parameters);
				}
				else
				{
					image.UpdateData(Image.Parameters);
					image.Visible = true;
				}
			}
			else if (image != null)
			{
				image.Visible = false;
			}
		}

		/// <summary>
		/// Tries the consumable core icon first and falls back to the stats resource model's icon.
		/// If neither lookup finds anything, the null or empty core result is returned unchanged.
		/// </summary>
		public string GetRewardSpriteId(int id)
		{
			var spriteId = _consumablesSystem.GetCoreIcon(id);
			if (string.IsNullOrEmpty(spriteId))
			{
				var statModel = _statsSystem.GetResourceModelByStatId(id);
				if (statModel != null)
				{
					spriteId = statModel.IconId;
				}
			}
			return spriteId;
		}
	}

	[Serializable]
	public class ScheduledEventRewardParameters : WidgetParameters
	{
		public QuantityItemWod Reward;
	}
}
