/*
 * Shows each configured equipment set as a crafting category and opens the equipment manufacture
 * screen for the set the player picks. The set list is built when the screen initializes and
 * rebuilt whenever research changes, since research decides which sets are locked. Each entry
 * carries a lock flag, locked text and a go-to action taken from the set's first requirement.
 * Entries whose requirements are met come first, followed by the locked ones.
 */
namespace PELSALIA.Millennium.Crafting.Widgets.Screens {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using PELSALIA.Millennium.Crafting.Widgets.Parameters;
  using ElroRia.Millenium.Research.Events;
  using ElroRia.Moonshots.Shared;
  using UnityEngine;

  public sealed class CraftingCategorySetsListScreen : CraftingCategoryListScreen {

    [SerializeField] private AssetReference _equipmentManufactureListScreen;
    [SerializeField] private Widget _mainInventoryCategory;
    [SerializeField] private Widget _mainDefaultCategory;
    [SerializeField] private List<WodIdAsset> _setsSortOrder;
    [SerializeField] private LocalizationKey _craftingManufactureResearchToUnlockLocKey;

    /// <summary>
    /// Assigned in InitializeData before the first GetManufactureCategories call, which depends on
    /// it.
    /// </summary>
    private CraftingSystem _craftingSystem;

    protected override IPromise InitializeData() {
      _craftingSystem = Systems.Get<CraftingSystem>();
      TitleBar.Parameters.Text = Model.ListTitleId;
      // Must run after _craftingSystem is set on the line above, because building the entries
      // reads equipment sets from it.
      CategoryList.Parameters.EntriesParameters = GetManufactureCategories();
      return Promise.All(
        SpawnContentInLayout(TitleBar, TitleBar.Parameters),
        SpawnContentInLayout(CategoryList, CategoryList.Parameters)
      );
    }

    protected override void AddListeners() {
      base.AddListeners();
      this.Listeners().Add<ResearchUpdatedEvent>(OnResearchUpdated);
    }

    protected override void RemoveListeners() {
      base.RemoveListeners();
      // Clears every listener on this widget after the base class removes its own, including the
      // research listener added in AddListeners.
      this.Listeners().RemoveAll();
    }

    /// <summary>
    /// Rebuilds all entries rather than patching them, so lock state, locked text and ordering all
    /// follow the new research state.
    /// </summary>
    private void OnResearchUpdated(ResearchUpdatedEvent researchUpdatedEvent) {
      CategoryList.Parameters.EntriesParameters = GetManufactureCategories();
      CategoryList.As<EntryList>().UpdateData(CategoryList.Parameters);
    }

    /// <summary>
    /// Walks _setsSortOrder and keeps the configured order within each group while moving locked
    /// sets to the end. For example, with the order A, B, C and only B locked, the list is A, C, B.
    /// </summary>
    private List<object> GetManufactureCategories() {

      var data = new List<CraftingCategoryParameters>();

      var affixes = Systems.Get<IAffixesHolder>().Affixes;

      var disabledItems = new List<CraftingCategoryParameters>();
      var enabledItems = new List<CraftingCategoryParameters>();
      var requirementsSystem = Systems.Get<RequirementsSystem>();
      var localizationSystem = Systems.Get<LocalizationSystem>();

      for (var i = 0; i < _setsSortOrder.Count; i++) {
        var equipmentSetById = _craftingSystem.GetEquipmentSetById(_setsSortOrder[i].Id);
        var isManufactureOptionLocked = !_craftingSystem.AreRequirementsFulfilled(equipmentSetById.Requirements);
        var param = GetCategoryParameter(affixes.Name.Format(equipmentSetById.Name), equipmentSetById.Id, OnOpenManufactureCategoryScreen, null, isManufactureOptionLocked, null);

        param.Icon = equipmentSetById.Icon;

        if (isManufactureOptionLocked) {
          // Only the first requirement is used for the text and the button action, so the set is
          // expected to have at least one requirement whenever it is locked.
          var lockedText = localizationSystem.Text(_craftingManufactureResearchToUnlockLocKey, requirementsSystem.GetDescription(equipmentSetById.Requirements[0]));
          param.LockedText = lockedText;
          param.GoToAction = requirementsSystem.GetButtonAction(equipmentSetById.Requirements[0]);

          disabledItems.Add(param);
        }
        else {
          enabledItems.Add(param);
          // Unlocked entries get no go-to action, so only locked entries can send the player to
          // the missing requirement.
          param.GoToAction = null;
        }
      }

      data.AddRange(enabledItems);
      data.AddRange(disabledItems);

      // Casts each entry to object because the entry list's parameters are stored as a list of
      // object.
      return data.ConvertAll<object>(entry => entry);
    }

    private void OnOpenManufactureCategoryScreen(int equipmentSetId) {
      var screenParameters = new CraftingEquipmentListScreenParameters() {
        SelectedSetId = equipmentSetId
      };
      // Passes the set id to the manufacture list screen, which gets the selection through the
      // screen parameters.
      EventsManager.SendEvent(new OpenScreen().Set(_equipmentManufactureListScreen.AssetName, screenParameters));
    }

    private CraftingCategoryParameters GetCategoryParameter(string nameId, int categoryId, Action<int> onEntrySelected, Func<bool> checkProgressFunc = null, bool isLocked = false, string lockedText = null) {
      return new CraftingCategoryParameters {
        QueueTaskType = "CRAFTING",
        CategoryNameId = nameId,
        OnEntrySelected = onEntrySelected,
        ProgressFunc = checkProgressFunc,
        CategoryId = categoryId,
        IsLocked = isLocked,
        LockedText = lockedText
      };
    }
  }
}
