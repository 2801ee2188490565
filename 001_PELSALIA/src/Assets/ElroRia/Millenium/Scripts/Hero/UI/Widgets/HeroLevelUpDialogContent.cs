/*
 * Fills the hero level-up dialog. The description comes from a localization key given the hero's
 * display level and available skill points, and the portrait sprite is loaded from the hero's
 * visual id.
 */
namespace Assets.ElroRia.Millenium.Scripts.Hero.UI.Widgets
{
  using global::ElroRia.Millenium.Balancing.Metadata;
  using global::ElroRia.Moonshots.Shared;
  using UnityEngine;
  using UnityEngine.UI;
  using global::ElroRia.Millenium.Hero;

  public class HeroLevelUpDialogContent : Widget<WidgetParameters>
  {
    [SerializeField]
    private ImageMoonshots _portrait;

    [SerializeField]
    private TextMoonshots _description;

    [SerializeField]
    private LocalizationKey _descriptionLocKey;

    protected override IPromise InitializeData()
    {
      var heroSystem = Systems.Get<HeroSystem>();

      _description.text = _descriptionLocKey.Text(heroSystem.DisplayLevel, heroSystem.AvailableSkillPoints);

      AssetProvider.GetSprite(Systems.Get<HeroSystem>().GetHeroPortrait(Systems.Get<HeroSystem>().VisualWodId))
        .Then(sprite => _portrait.sprite = sprite);

      // The portrait load is not awaited, so initialization finishes at once and the sprite is
      // applied whenever it arrives.
      return Promise.Resolved();
    }
  }
}
