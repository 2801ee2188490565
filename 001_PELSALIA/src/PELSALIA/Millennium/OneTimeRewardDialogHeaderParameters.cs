/*
 * Holds the data the dialog header reads: the title and description, as localization keys or as
 * ready text, whether the close button is shown, and what to run on close.
 */
namespace PELSALIA.Millennium {
  using ElroRia.Moonshots.Shared;
  using System;

  public class OneTimeRewardDialogHeaderParameters : WidgetParameters {
    public LocalizationKey DescriptionKey;
    public LocalizationKey TitleKey;

    public Action OnCloseButton {
      get; set;
    }

    public string LocalizedDescription;
    public string LocalizedTitle;
    public bool ShowCloseButton;

    /// <summary>
    /// Fills every field in one call and returns this for chaining; a null onCloseButton means
    /// closing only sends the close event.
    /// </summary>
    public OneTimeRewardDialogHeaderParameters Set(LocalizationKey titleKey, LocalizationKey descriptionKey, string localizedTitle, string localizedDescription, bool showCloseButton, Action onCloseButton) {
      DescriptionKey = descriptionKey;
      TitleKey = titleKey;
      LocalizedDescription = localizedDescription;
      LocalizedTitle = localizedTitle;
      ShowCloseButton = showCloseButton;
      OnCloseButton = onCloseButton;
      return this;
    }
  }
}
