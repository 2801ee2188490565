/*
 * Grid cell for one alliance symbol. Initialization sets the background to the normal color,
 * requests the symbol's sprite into Icon, and resolves at once. A click raises selection only when
 * Model.Selectable is set. UpdateState switches the background color, and reports SymbolId through
 * OnSelected whenever the cell is selected.
 */
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Alliance.Widgets.ChooseAllianceSymbol;
using ElroRia.Millenium.Quest.Widgets;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class AllianceSymbolEntry : ListEntry<AllianceSymbolEntryParameters>
	{
		#region serialized Fields

		[SerializeField] protected ImageMoonshots BackgroundImage;
		[SerializeField] protected ImageMoonshots Icon;
		[SerializeField] protected ButtonMoonshots ActionButton;

		#endregion

		#region Overrides

		protected override IPromise InitializeData()
		{
			var theme = Systems.Get<AllianceSystem>().GetSymbolSpriteById(Model.SymbolId);
			BackgroundImage.color = Model.NormalColor.Value;
			AssetProvider.GetSpriteAndSet(theme, Icon);
			// Nothing is spawned through slots here, so the promise is already resolved.
			return Promise.Resolved();
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			if (Model.Selectable)
			{
				ActionButton.onClick.AddListener(RaiseSelected);
			}
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			// The listener is removed even when it was never added, since Unity's RemoveListener
			// ignores a handler that is not registered.
			ActionButton.onClick.RemoveListener(RaiseSelected);
		}

		protected override void UpdateState()
		{
			if (IsSelected)
			{
				BackgroundImage.color = Model.SelectedColor.Value;
				Model.OnSelected?.Invoke(Model.SymbolId);
			}
			else
			{
				BackgroundImage.color = Model.NormalColor.Value;
			}
		}

		#endregion
	}
}
