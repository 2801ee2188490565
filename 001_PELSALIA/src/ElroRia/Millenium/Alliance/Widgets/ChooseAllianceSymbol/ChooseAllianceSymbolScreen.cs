/*
 * Lets the player pick an alliance symbol from one category list, whose selection callback updates
 * _selectedSymbolId. When the player already has an alliance, the screen starts from that
 * alliance's symbol, and the confirm button is interactable only while the choice differs from it.
 * Without an alliance, confirming just reports the choice through Model.OnSymbolChanged and closes
 * the screen. With an alliance, confirming opens a cost dialog whose action spends a
 * ChangeAllianceSymbol consumable. A later ChangedAlliancePropertiesEvent opens a confirmation
 * dialog, which closes this screen.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Millenium.Alliance.Widgets;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.ChooseAllianceSymbol
{
	public class ChooseAllianceSymbolScreen: ScreenWidget<ChooseAllianceSymbolScreenParameters>
	{
		#region Serialized Fields
		
		[SerializeField][SlotConstrain(typeof(ScreenTitleBar))]
		protected SlotContent TitleBar;

		[SerializeField][SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent SymbolCategoryEntryList;

		[SerializeField][SlotConstrain(typeof(DefaultButtonWidget))]
		protected DefaultButtonSlotContent ConfirmButton;

		public LocalizationKey TitleKey;
		public LocalizationKey MySymbolsCategoryTitelKey;
		public LocalizationKey MoreSymbolsCategoryTitelKey;
		#endregion
		
		#region Private Fields

		private int _selectedSymbolId;

		private int _currentSymbolId;

		[SerializeField] private AssetReference _confirmationDialog;
		[SerializeField] private AssetReference _informationDialog;
		private bool _isAllianceCreation = false;
		#endregion
		
		#region Overrides
		protected override IPromise InitializeData()
		{
			// The flag is true when the player already belongs to an alliance. Only in that case
			// does symbol selection toggle the confirm button.
			_isAllianceCreation = (Systems.Get<AllianceSystem>().PlayerAlliance != null);
			if (_isAllianceCreation)
			{
				// Current and selected start out equal, so confirm stays disabled until a
				// different symbol is picked. In the other branch _currentSymbolId keeps 0.
				_currentSymbolId = _selectedSymbolId = Systems.Get<AllianceSystem>().PlayerAlliance.AllianceSymbolWodId;
				ConfirmButton.Parameters.Enabled = false;
			}
			else
			{
				_selectedSymbolId = Model.SelectedSymbolId;
			}
			
			ConfirmButton.Parameters.Action = OnConfirm;
			// This must run after _selectedSymbolId is set, because PreselectedSymbolId copies its
			// value when the list is built.
			SymbolCategoryEntryList.Parameters.EntriesParameters = GetEntryParameters();

			return Promise.All
			(
				SpawnContentInLayout(TitleBar)
				,SpawnContentInLayout(SymbolCategoryEntryList, SymbolCategoryEntryList.Parameters)
				,SpawnContentInLayout(ConfirmButton, ConfirmButton.Parameters)
			);
		}

		public override void OnInitialized()
		{
			// The title key is applied to the title bar widget spawned during InitializeData.
			TitleBar.As<ScreenTitleBar>().SetTitle(TitleKey.Key);
			base.OnInitialized();
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			this.Listeners().Add<ChangedAlliancePropertiesEvent>(OnChangedAlliancePropertiesEvent);
		}
		
		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			// RemoveAll drops every listener this widget registered, including the
			// ChangedAlliancePropertiesEvent handler.
			this.Listeners().RemoveAll();
		}
		#endregion
		
		#region Private Methods
		private List<object> GetEntryParameters()
		{
			return new List<object>
			{
				new AllianceSymbolCategoryListParameters
				{
					CategoryTitle = MySymbolsCategoryTitelKey,
					OnSelected = OnSymbolSelected,
					PreselectedSymbolId = _selectedSymbolId
				},
			};
		}
		
		private void OnSymbolSelected(int id)
		{
			_selectedSymbolId = id;

			// As<DefaultButtonWidget>() can give null, so the null check comes before touching
			// Interactable.
			if (ConfirmButton.As<DefaultButtonWidget>() != null)
			{
				if(_isAllianceCreation)
					ConfirmButton.As<DefaultButtonWidget>().Interactable = _selectedSymbolId != _currentSymbolId;
			}				
		}

		private void OnConfirm()
		{
			// _currentSymbolId is updated before the callback, so a second confirm without a new
			// pick does not invoke it again.
			if (_currentSymbolId != _selectedSymbolId && Model.OnSymbolChanged != null)
			{
				_currentSymbolId = _selectedSymbolId;
				Model.OnSymbolChanged.Invoke(_selectedSymbolId);
			}

			
			if(Systems.Get<AllianceSystem>().PlayerAlliance == null)
				EventsManager.SendEvent(new CloseActiveScreen());
            else
            {
                // hasEnough and cost are filled from the consumable system and passed into the
                // dialog. OnChangeSymbol becomes the dialog's action, and null is passed as its
                // second callback.
                var cost = Systems.Get<ConsumablesSystem>().GetCostIfNotInInventory(ConsumableType.ChangeAllianceSymbol, out bool hasEnough);
                AllianceChangeSymbolConfirmationDialogParameters p = new AllianceChangeSymbolConfirmationDialogParameters(_selectedSymbolId, OnChangeSymbol, null, hasEnough, cost);
                EventsManager.SendEvent(new OpenDialog().Set(_informationDialog.AssetName, p, false));
            }
		}

		/// <summary>
		/// Spends the consumable for the current alliance id with the symbol chosen at that moment.
		/// </summary>
		private void OnChangeSymbol()
		{
			long allianceId = Systems.Get<AllianceSystem>().AllianceId;
			ConsumableChangeAllianceSymbolHandler consumableChangeAllianceSymbolHandler = Systems.Get<ConsumablesSystem>().GetHandler<ConsumableChangeAllianceSymbolHandler>();
			consumableChangeAllianceSymbolHandler.UseChangeAllianceSymbolConsumable(allianceId, _selectedSymbolId);
		}

		/// <summary>
		/// Any alliance property change opens the confirmation dialog. Its callback,
		/// OnSymbolChanged, closes the screen.
		/// </summary>
		private void OnChangedAlliancePropertiesEvent(ChangedAlliancePropertiesEvent eventData)
		{
			EventsManager.SendEvent(new OpenDialog().Set(_confirmationDialog.AssetName, new DialogParameters(OnSymbolChanged), false));
		}		

		private void OnSymbolChanged()
		{
			// The cast gives the null argument the CloseActiveScreen type, which selects the event
			// type being sent.
			EventsManager.SendEvent((CloseActiveScreen) null);
		}
		#endregion
	}
}
