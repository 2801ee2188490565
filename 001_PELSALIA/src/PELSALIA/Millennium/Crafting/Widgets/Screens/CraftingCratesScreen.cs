/*
 * Provides a crate screen where the player picks a consumable from a list and chooses how many to
 * use, while subclasses supply the entries and the server request. SelectedConsumable holds the
 * chosen id, and -1 means nothing is selected. Clicking an entry selects it or toggles it off, and
 * the use input is shown on the first selection. It is hidden again when the selection is cleared
 * by a click on the background, a confirmed use or disposal. An inventory update rebuilds the list
 * and refreshes the input's maximum for the current selection.
 */
namespace PELSALIA.Millennium.Crafting.Widgets.Screens {
  using System.Collections.Generic;
  using PELSALIA.Millennium.Crafting.Widgets.Parameters;
  using ElroRia.Millenium.Consumables.Widgets;
  using ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons;
  using ElroRia.Moonshots.Millenium.Consumables;
  using ElroRia.Moonshots.Millenium.Inventory.Events;
  using ElroRia.Moonshots.Shared;
  using UnityEngine;

  public abstract class CraftingCratesScreen : ScreenWidget<CraftingCratesScreenParameters> {

    [SerializeField, SlotConstrain(typeof(ScreenTitleBarBase))] private StringSlotContent TitleBar;
    [SerializeField, SlotConstrain(typeof(ConsumableUseInput))] private ConsumableUseInputSlotContent UseInput;
    [SerializeField, SlotConstrain(typeof(ExpandingButton))] private ExpandingButtonSlotContent Background;
    [SerializeField, SlotConstrain(typeof(EntryList))] protected EntryListWithGridEntrySlotContent CategoryList;

    private ConsumablesSystem _consumablesSystem;
    private InventorySystem _inventorySystem;

    /// <summary>
    /// Looked up lazily on first access and cached in the backing field.
    /// </summary>
    protected ConsumablesSystem ConsumablesSystem => _consumablesSystem ?? (_consumablesSystem = Systems.Get<ConsumablesSystem>());
    protected InventorySystem InventorySystem => _inventorySystem ?? (_inventorySystem = Systems.Get<InventorySystem>());
    protected int SelectedConsumable { get; private set; }

    protected override IPromise InitializeData() {
      SelectedConsumable = -1;
      UseInput.Parameters.ConsumablesUsed = ConsumablesUsed;
      Background.Parameters.Action = OnBackgroundClicked;
      ApplyListParameters(ref CategoryList.Parameters.EntriesParameters, ref CategoryList.Parameters.EntriesIds);
      // Spawns the slots one at a time in this order, and only focuses the preselected category
      // once all four exist, so the list entries can be found.
      return Promise.Sequence(() => SpawnContentInLayout(TitleBar, TitleBar.Parameters),
          () => SpawnContentInLayout(Background, Background.Parameters),
          () => SpawnContentInLayout(UseInput, UseInput.Parameters),
          () => SpawnContentInLayout(CategoryList, CategoryList.Parameters))
        .Then(() => { FocusListItem(Model.SelectedCategoryId); });
    }

    /// <summary>
    /// With a target id it waits two frames before scrolling to that entry, giving the spawned list
    /// time to lay out. With -1 it forces the scroll position to 1 instead.
    /// </summary>
    private void FocusListItem(int targetId = -1) {
      var scrollRect = gameObject.GetComponentInChildren<ScrollRectMoonshots>();
      if (scrollRect == null) {
        return;
      }

      if (targetId != -1) {
        var entryList = CategoryList.As<EntryList>();
        Promise.Sequence(() => Promise.Resolved().WaitFrames(2)
          , () => scrollRect.FocusListItem(entryList, targetId));
      }
      else {
        scrollRect.ForceScrollPosition(1);
      }
    }

    /// <summary>
    /// Runs when the player confirms the use input. It sends the chosen amount for the selected
    /// consumable, then clears the selection and hides the input.
    /// </summary>
    private void ConsumablesUsed(int quanity) {
      SendUseConsumableToServer(SelectedConsumable, quanity);
      UnselectConsumable();
    }

    public override void OnInitialized() {
      base.OnInitialized();
      // The use input starts hidden until a consumable is selected.
      UseInput.As<ConsumableUseInput>().Hide();
    }

    protected CraftingItemEntryParameters GetConsumableParameters(int consumableId, int ownAmount) {
      return new CraftingItemEntryParameters(consumableId,
        Systems.Get<LocalizationSystem>().Text(_consumablesSystem.GetName(consumableId)),
        _consumablesSystem.GetCoreIcon(consumableId),
        _consumablesSystem.GetConsumableTierColor(consumableId),
        OnConsumableClick,
        ownAmount,
        false);
    }

    /// <summary>
    /// Subclasses fill the list's entries and the matching ids. It is called at initialization and
    /// again on each inventory update.
    /// </summary>
    protected abstract void ApplyListParameters(ref List<object> paramsList, ref List<int> paramsIds);
    protected abstract void SendUseConsumableToServer(int consumableId, int amount);

    private void OnBackgroundClicked() {
      // Deselects every list entry with -1, keeping the list's selection in step with the cleared
      // SelectedConsumable.
      CategoryList.As<EntryList>().Select(-1);
      UnselectConsumable();
    }

    private void OnConsumableClick(int consumableId) {
      if (SelectedConsumable != consumableId) {
        // The input is shown only when moving from no selection to a selection. When switching
        // between two consumables it is already visible, so it is only updated.
        var wasNotSelectedBefore = SelectedConsumable == -1;
        SelectedConsumable = consumableId;
        UpdateUseSelection();
        if (wasNotSelectedBefore) {
          UseInput.As<ConsumableUseInput>().Show();
        }
      }
      else {
        UnselectConsumable();
      }
    }

    private void UpdateUseSelection() {
      if (SelectedConsumable == -1) {
        return;
      }

      UseInput.As<ConsumableUseInput>().SetConsumable(SelectedConsumable, true);
      // Caps the amount at the smaller of the buyable slider limit and the count owned. For
      // example, a limit of 10 with 3 owned gives a maximum of 3, and the input starts at that
      // maximum.
      UseInput.As<ConsumableUseInput>().SetMaximum(Mathf.Min(_consumablesSystem.GetMaximumBuyableSliderValue(SelectedConsumable),
                                                             _inventorySystem.GetConsumableCountById(SelectedConsumable)));
      UseInput.As<ConsumableUseInput>().SetCurrentToMaximum();
    }

    private void UnselectConsumable() {
      SelectedConsumable = -1;
      UseInput.As<ConsumableUseInput>().Hide();
    }

    protected override void AddListeners() {
      base.AddListeners();
      this.Listeners().Add<PlayerInventoryUpdatedEvent>(OnPlayerInventoryUpdatedEvent);
    }

    protected override void RemoveListeners() {
      base.RemoveListeners();
      this.Listeners().RemoveAll();
    }

    public override void Dispose() {
      // Clears the selection and hides the input before the base class disposes the widget.
      UnselectConsumable();
      base.Dispose();
    }

    private void OnPlayerInventoryUpdatedEvent(PlayerInventoryUpdatedEvent playerInventoryUpdatedEvent) {
      ApplyListParameters(ref CategoryList.Parameters.EntriesParameters, ref CategoryList.Parameters.EntriesIds);
      CategoryList.As<EntryList>().UpdateData(CategoryList.Parameters);
      // Refreshes the maximum so it reflects the new owned count. It does nothing when no
      // consumable is selected.
      UpdateUseSelection();
    }
  }
}
