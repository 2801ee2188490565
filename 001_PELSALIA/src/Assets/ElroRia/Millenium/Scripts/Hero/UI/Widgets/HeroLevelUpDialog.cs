/*
 * Sets up the hero level-up dialog. The affirmative button's text is filled with the hero's
 * unspent skill points, and the title is filled with the hero's display level. PostConstruct makes
 * the affirmative button visible.
 */
using ElroRia.Millenium.Hero;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace Assets.ElroRia.Millenium.Scripts.Hero.UI.Widgets
{
  public class HeroLevelUpDialog : NewDialogWidget<DialogParameters>
  {
    [SerializeField]
    [SlotConstrain(typeof(ImageWidget))]
    private ImageSlotContent Portrait;
    
    [SerializeField]
    [SlotConstrain(typeof(LabelWidget))]
    private LabelSlotContent Description;
    
    [SerializeField]
    [SlotConstrain(typeof(ExpandingButton))]
    private ExpandingButtonSlotContent CloseBtn;
    
    [SerializeField]
    private LocalizationKey _descriptionLocKey;


    public override void OnInitialized()
    {
      // The skill-point count is formatted by the localization system and applied to the button
      // before base initialization runs.
      ActionBar.As<DialogActionBar>().AffirmativeButton.SetText(ActionBar.Parameters.Affirmative.LocId, 
        Systems.Get<LocalizationSystem>().Number(Systems.Get<HeroSystem>().AvailableSkillPoints));
      
      base.OnInitialized();
      
      TitleBar.As<DialogTitleBar>().SetRichText(true);
      // The title's localization key receives DisplayLevel as its argument. Rich text is enabled
      // on the line above, so any markup in the resulting title is rendered.
      TitleBar.As<DialogTitleBar>().SetTitle(TitleBar.Parameters.LocId.Key, Systems.Get<HeroSystem>().DisplayLevel);
    }

    protected void PostConstruct()
    {
      var dialogActionBar = ActionBar.As<DialogActionBar>();
      dialogActionBar.AffirmativeButton.gameObject.SetActive(true);
    }
  }
}
