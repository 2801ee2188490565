/*
 * Shows a hero entry in a report: icon, name and level always, plus an experience header and value
 * when ShowExperience is set. The parameters class carries the plain values; InitializeData copies
 * them into slot parameters and starts all spawns together.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
#pragma warning disable 0649
using UnityEngine;
#pragma warning restore 0649

namespace ElroRia.Millenium.Mail.Widgets
{
  public class MailReportHeroWidgetParameters : WidgetParameters
  {
    public string HeroName;
    public string HeroIconSpriteId;
    public int HeroLevel;
    public bool ShowExperience;
    public double Experience;
  }

  public sealed class MailReportHeroWidget : ListEntry<MailReportHeroWidgetParameters>
  {
#pragma warning disable 0649
    [SlotConstrain(typeof(LabelWidget))]
    [SerializeField] LabelSlotContent HeroName, HeroLevel, HeroExperienceHeader, HeroExperience;
    [SlotConstrain(typeof(ImageWidget))]
    [SerializeField] ImageSlotContent HeroIcon;

    [SerializeField] LocalizationKey _unknownLevelLocalizationKey;
    [SerializeField] LocalizationKey _genericLevelLocalizationKey;
#pragma warning restore 0649

    protected override IPromise InitializeData()
    {
      HeroIcon.Parameters.SpriteId = Model.HeroIconSpriteId;
      HeroName.Parameters.Text = Model.HeroName;
      // A level of 0 shows the unknown-level text; any other level, for example 12, is passed into
      // the generic level text.
      HeroLevel.Parameters.Text = Model.HeroLevel == 0 ? _unknownLevelLocalizationKey.Text() : _genericLevelLocalizationKey.Text(Model.HeroLevel);
      var actions = new List<IPromise>
      {
        SpawnContentInLayout(HeroIcon, HeroIcon.Parameters),
        SpawnContentInLayout(HeroName, HeroName.Parameters),
        SpawnContentInLayout(HeroLevel, HeroLevel.Parameters),
      };

      if (Model.ShowExperience)
      {
        // Experience is a double formatted with ToQuantityString; the header slot is spawned with
        // its serialized parameters unchanged.
        HeroExperience.Parameters.Text = Model.Experience.ToQuantityString();
        actions.Add(SpawnContentInLayout(HeroExperienceHeader, HeroExperienceHeader.Parameters));
        actions.Add(SpawnContentInLayout(HeroExperience, HeroExperience.Parameters));
      }

      // Promise.All resolves once every started spawn has resolved.
      return Promise.All(actions);
    }
  }
}
