/*
 * Builds the header of a one-time reward dialog from its parameters. InitializeData copies the
 * title and description keys and texts into the label slots and wires the close button to
 * OnCloseButton. It then spawns all six slots at once and resolves only when every spawn has
 * finished. The header icon and close button are optional: when skipped they return an already
 * resolved promise, so the combined wait is not held up. Pressing close runs the model's callback,
 * if one is set, and then sends the close-dialog event.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
  public class
    OneTimeRewardDialogHeader : Widget<OneTimeRewardDialogHeaderParameters> {
    [SlotConstrain(typeof(LabelWidget))]
    [UnityEngine.SerializeField]
    protected LabelSlotContent Description;

    [SlotConstrain(typeof (ImageWidget))]
    [UnityEngine.SerializeField]
    protected ImageSlotContent HeaderBackground;

    [SlotConstrain(typeof (ImageWidget))]
    [UnityEngine.SerializeField]
    protected ImageSlotContent HeaderIcon;

    [SlotConstrain(typeof(ImageWidget))]
    [UnityEngine.SerializeField]
    protected ImageSlotContent HeaderIconBackground;
    
    [SlotConstrain(typeof(LabelWidget))]
    [UnityEngine.SerializeField]
    protected LabelSlotContent Title;
    
    [SlotConstrain(typeof(ExpandingButton))]
    [UnityEngine.SerializeField]
    protected ExpandingButtonSlotContent CloseButton;

    protected override IPromise InitializeData() {
      Title.Parameters.LocId = Model.TitleKey;
      Title.Parameters.LocalizedText = Model.LocalizedTitle;
      
      Description.Parameters.LocId = Model.DescriptionKey;
      Description.Parameters.LocalizedText = Model.LocalizedDescription;
      
      CloseButton.Parameters.Action = OnCloseButton;
      
      return Promise.All(
        SpawnContentInLayout(HeaderBackground, HeaderBackground.Parameters),
        SpawnContentInLayout(HeaderIconBackground, HeaderIconBackground.Parameters),
        SpawnHeaderIcon(),
        SpawnCloseButton(),
        SpawnContentInLayout(Title, Title.Parameters),
        SpawnContentInLayout(Description, Description.Parameters));
    }

    private IPromise SpawnHeaderIcon() {
      // The icon is spawned only when a sprite is already set on its parameters; without one the
      // icon slot stays empty.
      if (HeaderIcon.Parameters.Sprite != null) {
        return SpawnContentInLayout(HeaderIcon, HeaderIcon.Parameters);
      }
      return Promise.Resolved();
    }
    
    private IPromise SpawnCloseButton() {
      if (Model.ShowCloseButton) {
        return SpawnContentInLayout(CloseButton, CloseButton.Parameters);
      }
      return Promise.Resolved();
    }
    
    private void OnCloseButton() {
      if (Model.OnCloseButton != null) {
        Model.OnCloseButton();
      }
      EventsManager.SendEvent<CloseActiveDialog>();
    }
  }
}
