/*
 * Collects what a one-time reward dialog needs through chainable Set methods, each of which
 * returns the same instance. The title and description are held either as localization keys or as
 * localized strings. Each of those two setters clears the other form, so the last one called wins.
 * Rewards, custom entries, button actions and keys, the trigger and the close callback are set
 * independently.
 */
namespace PELSALIA.Millennium {
  using System;
  using System.Collections.Generic;
  using ElroRia.Moonshots.Shared;
  
  [Serializable] public class OneTimeRewardDialogParameters:DialogParameters {
    public LocalizationKey DescriptionKey;
    public LocalizationKey TitleKey;
    public LocalizationKey NegativeButtonKey;
    public LocalizationKey AffirmativeButtonKey;
    public Action OnAffirmative;
    public Action OnNegative;
    public List<IQuantityItemWod> Rewards;
    /// <summary>
    /// Starts as an empty list, so readers can iterate it even when SetCustomEntries is never
    /// called; passing null to SetCustomEntries replaces it with null.
    /// </summary>
    public List<OneTimeRewardCustomEntry> CustomEntries = new List<OneTimeRewardCustomEntry>(0);

    public Action OnCloseButton { get; set; }

    public string Trigger { get; private set; }

    public string LocalizedDescription { get; private set; }

    public string LocalizedTitle { get; private set; }

    public int UnlockedSlotCount { get; private set; }
    public bool ShowCloseButton;

    public OneTimeRewardDialogParameters Set(LocalizationKey title, LocalizationKey description) {
      TitleKey = title;
      DescriptionKey = description;
      LocalizedDescription = null;
      LocalizedTitle = null;
      return this;
    }

    public OneTimeRewardDialogParameters Set(string trigger) { 
      Trigger = trigger;
      return this;
    }

    public OneTimeRewardDialogParameters Set(string localizedTitle, string localizedDescription) {
      TitleKey = null;
      DescriptionKey = null;
      LocalizedDescription = localizedDescription;
      LocalizedTitle = localizedTitle;
      return this;
    }

    public OneTimeRewardDialogParameters Set(List<IQuantityItemWod> rewards) {
      Rewards = rewards;
      return this;
    }

    public OneTimeRewardDialogParameters SetCustomEntries(List<OneTimeRewardCustomEntry> customEntries) {
      CustomEntries = customEntries;
      return this;
    }

    /// <summary>
    /// Sets the action and the key together, so calling this without a key resets
    /// AffirmativeButtonKey to null.
    /// </summary>
    public OneTimeRewardDialogParameters Set(Action onAffirmative, LocalizationKey affirmativeKey = null) {
      OnAffirmative = onAffirmative;
      AffirmativeButtonKey = affirmativeKey;
      return this;
    }

    public OneTimeRewardDialogParameters SetNegativeAction(Action onNegative, LocalizationKey negativeKey = null) {
      OnNegative = onNegative;
      NegativeButtonKey = negativeKey;
      return this;
    }

    /// <summary>
    /// The dialog-close action passed here goes through Set(Action), so it is stored as
    /// OnAffirmative and the affirmative key is reset to null.
    /// </summary>
    public OneTimeRewardDialogParameters Set(LocalizationKey title, LocalizationKey description,
        List<IQuantityItemWod> rewards, Action onDialogClose) {
      return Set(title, description).Set(rewards).Set(onDialogClose);
    }

    public OneTimeRewardDialogParameters Set(string localizedTitle, string localizedDescription,
        List<IQuantityItemWod> rewards, Action onDialogClose) {
      return Set(localizedTitle, localizedDescription).Set(rewards).Set(onDialogClose);
    }

    public OneTimeRewardDialogParameters SetOnCloseButton(Action onCloseButton) {
      OnCloseButton = onCloseButton;
      return this;
    }
  }
  
  /// <summary>
  /// Pairs a prefab with an untyped parameters object, which lets a trigger handler add rows beyond
  /// the standard reward list.
  /// </summary>
  public class OneTimeRewardCustomEntry {
    public Widget Prefab;
    public object Parameters;
  }
}
