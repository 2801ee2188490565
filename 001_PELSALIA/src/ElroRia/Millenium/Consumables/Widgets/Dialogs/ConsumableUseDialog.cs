/*
 * Shows a dialog for using, buying, buying and using, voting on, or shopping for a consumable,
 * chosen by the model's ActionType. InitializeData reads the inventory and store limits and sets
 * up the affirmative and negative buttons. It then spawns the base layout, the consumable content
 * and an optional warning label, one after another. OnInitialized sets the title and, for buy
 * actions, adds a currency icon and the total cost to the affirmative button. Pressing that button
 * sends player-store purchases through the currency system and opens the shop for TakeToShop.
 * Otherwise it passes the chosen amount to the caller's callback, then closes.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.UI.Widgets;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Consumables.Widgets.Dialogs
{
	public class ConsumableUseDialog : NewDialogWidget<ConsumableUseDialogParameters>
	{
		[SerializeField, SlotConstrain(typeof(ConsumableDialogContent))]
		protected SlotContent Consumable;
		[SerializeField]
		Sprite _hardCurrencyIcon;

		[SerializeField]
		LocalizationKey _useButtonKey;
		[SerializeField]
		LocalizationKey _buyButtonKey;
		[SerializeField]
		LocalizationKey _buyAndUseButtonKey;
		[SerializeField]
		LocalizationKey _closeButtonKey;
		[SerializeField]
		LocalizationKey _goToShopKey;

		[SerializeField]
		private DefaultButtonStyleConfig _useButtonStyleConfig;
		[SerializeField]
		private DefaultButtonStyleConfig _buyButtonStyleConfig;
		[SerializeField]
		private DefaultButtonStyleConfig _closeButtonStyleConfig;
		[SerializeField]
		private DefaultButtonStyleConfig _shopButtonStyleConfig;

		[SerializeField, SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent WarningLabel;

		[SerializeField]
		AssetReference _shopScreen;

		/// <summary>
		/// Owned count of this consumable in the model's store, read again on each InitializeData.
		/// </summary>
		int _inventoryCount;
		/// <summary>
		/// Quantity passed to the callback and multiplied into the shown price; it starts at 1.
		/// </summary>
		int _amount = 1;
		/// <summary>
		/// Upper limit for the amount: the owned count for Use, otherwise the store's buyable
		/// maximum; 0 disables the buy buttons.
		/// </summary>
		int _sliderMaximumValue;
		ConsumablesSystem _consumableSystem;
		int _costAmount;

		protected override IPromise InitializeData()
		{
			// When the configs are not set in the inspector, the action bar's current styles are
			// captured instead; only the use style is checked, so all three are taken together.
			if (_useButtonStyleConfig == null)
			{
				_useButtonStyleConfig = ActionBar.Parameters.Affirmative.Style;
				_buyButtonStyleConfig = ActionBar.Parameters.Secondary.Style;
				_closeButtonStyleConfig = ActionBar.Parameters.Negative.Style;
			}

			_consumableSystem = Systems.Get<ConsumablesSystem>();
			_inventoryCount = Systems.Get<InventorySystem>().GetConsumableCountById(Model.ConsumableId, Model.ConsumableStoreId);
            // Example: with ActionType Use and 3 owned the limit is 3; for every other type it
            // comes from the consumable system whatever the stock.
            _sliderMaximumValue = Model.ActionType == ConsumableEntry.ActionType.Use ? _inventoryCount :
                _consumableSystem.GetMaximumBuyableSliderValue(Model.ConsumableId, Model.ConsumableStoreId);

			_costAmount = Model.CostAmount;
			// Runs before the sequence starts, so the button parameters are already set when
			// base.InitializeData runs.
			DisplayProperButton();
			// Steps are stored as factories and run in order by Promise.Sequence, so the content
			// spawns only after the base layout and the warning label comes last.
			var initSequence = new List<Func<IPromise>>
			{
				() => base.InitializeData(),
				() => SpawnContentInLayout(Consumable, new ConsumableDialogContentParameters().Set(Model.ConsumableId, _inventoryCount, _costAmount)),
			};

			// A warning key adds the label here and also disables the Use button in
			// DisplayProperButton.
			if (Model.WarningLabelLocId != null)
			{
				WarningLabel.Parameters.LocId = Model.WarningLabelLocId;
				initSequence.Add(() => SpawnContentInLayout(WarningLabel, WarningLabel.Parameters));
			}

			return Promise.Sequence(initSequence);
		}

		void DisplayProperButton()
		{
			ActionBar.Parameters.Affirmative.Style = null; // reset any style we rely on for some button actions

			switch (Model.ActionType)
			{
				case ConsumableEntry.ActionType.Use:
					ActionBar.Parameters.Affirmative.LocId = _useButtonKey;
					ActionBar.Parameters.Affirmative.Style = _useButtonStyleConfig;
					// Use is allowed only with no warning and enough stock, e.g. 2 owned against a
					// cost of 3 leaves it disabled.
					ActionBar.Parameters.Affirmative.Enabled = Model.WarningLabelLocId == null && _inventoryCount >= _costAmount;
					break;
				case ConsumableEntry.ActionType.Buy:
				case ConsumableEntry.ActionType.BuyAndUse:
					ActionBar.Parameters.Affirmative.LocId = Model.ActionType == ConsumableEntry.ActionType.Buy ? _buyButtonKey : _buyAndUseButtonKey;
					ActionBar.Parameters.Affirmative.Style = _buyButtonStyleConfig;
					ActionBar.Parameters.Affirmative.Enabled = _sliderMaximumValue > 0;
					break;
				case ConsumableEntry.ActionType.AllianceVote:
					// If the rank cannot purchase from the catalog, the affirmative button keeps
					// the null style from the reset above and no enabled value is set.
					if (Systems.Get<AllianceSystem>().AllianceRightsRankHandler.CanPurchaseFromCatalog())
					{
						ActionBar.Parameters.Affirmative.Style = _buyButtonStyleConfig;
		
						ActionBar.Parameters.Affirmative.Enabled = _sliderMaximumValue > 0;
					}
					break;
				case ConsumableEntry.ActionType.TakeToShop:
					ActionBar.Parameters.Affirmative.LocId = _goToShopKey;
					ActionBar.Parameters.Affirmative.Style = _shopButtonStyleConfig;
					
					ActionBar.Parameters.Affirmative.Enabled = true;
					break;

				default:
					break;
			}

			// The negative button gets the close label and style for every action type.
			ActionBar.Parameters.Negative.Style = _closeButtonStyleConfig;
			ActionBar.Parameters.Negative.LocId = _closeButtonKey;
		}

		public override void OnInitialized()
		{
			base.OnInitialized();

			TitleBar.As<DialogTitleBar>().SetTitle(_consumableSystem.GetTitle(Model.ConsumableId));

			SetupActionBar();
		}

		void SetupActionBar()
		{
			var actionBar = ActionBar.As<DialogActionBar>();
			// Nothing happens when the action bar or its affirmative button is missing, and only
			// buy actions get an inline icon and price.
			if (actionBar != null && actionBar.AffirmativeButton != null)
			{
				switch (Model.ActionType)
				{
					case ConsumableEntry.ActionType.Buy:
					case ConsumableEntry.ActionType.BuyAndUse:
						var currency = _consumableSystem.GetCurrencyIcon(Model.ConsumableId, Model.ConsumableStoreId);
						// A named icon is loaded asynchronously, so it can appear after the price
						// text; an empty name falls back to the serialized hard currency sprite.
						if (currency != string.Empty)
						{
							AssetProvider.GetSprite(currency).Then(sprite =>
							{
								actionBar.AffirmativeButton.SetInlineIcon(sprite);
							});
						}
						else
						{
							actionBar.AffirmativeButton.SetInlineIcon(_hardCurrencyIcon);
						}
						// Price text is amount times unit cost, e.g. 1 × 50 shows 50 formatted as
						// a quantity.
						actionBar.AffirmativeButton.SetInlineText((_amount * _consumableSystem.GetCost(Model.ConsumableId, Model.ConsumableStoreId)).ToQuantityString());
						break;
				}
			}
		}

		protected override void OnAffirmative()
		{
			switch (Model.ActionType)
			{
				case ConsumableEntry.ActionType.Buy:
				case ConsumableEntry.ActionType.BuyAndUse:
					// Only purchases from the player's own store go through the hard currency
					// action, which gets OnButtonClicked as its completion callback; other stores
					// report straight to the caller.
					if (Model.ConsumableStoreId == _consumableSystem.PlayerStoreId)
					{
						var action = Model.ActionType == ConsumableEntry.ActionType.Buy ? HardCurrencyActionType.BuyConsumable : HardCurrencyActionType.BuyAndUseConsumable;
						Systems.Get<CurrencySystem>().TryHardCurrencyAction(Model.ConsumableId, _amount, OnButtonClicked, action);
					}
					else
					{
						OnButtonClicked();
					}
					break;
				case ConsumableEntry.ActionType.TakeToShop:
					// Opens the shop screen, then still notifies the caller and closes.
					EventsManager.SendEvent<OpenScreen>(new OpenScreen().Set(_shopScreen.AssetName, null, -1));
					OnButtonClicked();
					break;

				default:
					OnButtonClicked();
					break;
			}
		}

		/// <summary>
		/// Hands the current amount to the callback when there is one, and closes the dialog in
		/// either case.
		/// </summary>
		void OnButtonClicked()
		{
			if (Model.ActionClicked != null)
			{
				Model.ActionClicked.Invoke(_amount);
			}
			Close();
		}

		/// <summary>
		/// The secondary button only closes and never invokes the callback.
		/// </summary>
		protected override void OnSecondary()
		{
			Close();
		}
	}

	/// <summary>
	/// Fluent model for the dialog; Set fills every field, and by default there is no warning and
	/// costAmount is 1.
	/// </summary>
	public class ConsumableUseDialogParameters : DialogParameters
	{
		public Action<int> ActionClicked { get; protected set; }
		public ConsumableEntry.ActionType ActionType { get; protected set; }
		public int ConsumableId { get; protected set; }
		public int ConsumableStoreId { get; protected set; }
		public int CostAmount { get; protected set; }
		public LocalizationKey WarningLabelLocId { get; protected set; }

		public ConsumableUseDialogParameters() { }

		public ConsumableUseDialogParameters Set(Action<int> actionClicked, ConsumableEntry.ActionType actionType, int consumableId, int consumableStoreId, LocalizationKey warningLocId = null, int costAmount = 1)
		{
			ActionClicked = actionClicked;
			ActionType = actionType;
			ConsumableId = consumableId;
			ConsumableStoreId = consumableStoreId;
			WarningLabelLocId = warningLocId;
			CostAmount = costAmount;
			return this;
		}

		/// <summary>
		/// Returns the same instance so it can be chained after Set.
		/// </summary>
		public ConsumableUseDialogParameters SetNegativeAction(Action negativeAction) 
		{
			Negative = negativeAction;
			return this;
		}
	}
}
