/*
 * Shows the details page of a mail report: a banner followed by optional sections chosen by the
 * report's configuration and data. InitializeData and ApplyParameters both start with
 * UpdateModelAndParams. It caches the report, points the banner at the mail and, while details are
 * not loaded, listens for ReportDetailsUpdatedEvent and sends a details request.
 * UpdateAndSpawnContent clears earlier sections, then queues one deferred spawn per section and
 * runs them as a sequence. When the matching reply arrives, the handler drops its listener and
 * rebuilds; RemoveListeners and Dispose also drop it.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Mail.Config;
using ElroRia.Millenium.Mail.Events;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using TextLink = PELSALIA.Millennium.TextLink;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
  public sealed class MailDetailsReportWidget : MailDetailsContentWidget
  {
#pragma warning disable 0649
    [SlotConstrain(typeof(MailReportBanner))]
    [SerializeField] MailDataSlotContent Banner;
    [SlotConstrain(typeof(MailBattleResultsWidget))]
    [SerializeField] MailDataSlotContent BattleResults;
    [SlotConstrain(typeof(MailDetailsListWithHeaderWidget))]
    [SerializeField] MailDetailsListWithHeaderSlotContent ResourceList, AdditionalResourceList, ItemsList, Hero, TroopsList;
    [SlotConstrain(typeof(MailDetailsBodyWidget))]
    [SerializeField] StringSlotContent AllTroopsDiedHeader;
    [SlotConstrain(typeof(MailDetailsBodyWidget))]
    [SerializeField] StringSlotContent SpecificHeader;
    [SlotConstrain(typeof(MailScoutingModulesWidget))]
    [SerializeField] MailDataSlotContent ScoutingModules;
    [SlotConstrain(typeof(PELSALIA.Millennium.Crafting.Widgets.Elements.CraftingEquipmentEntry))]
    [SerializeField] SlotContent EquipmentEntry;
#pragma warning restore 0649

    /// <summary>
    /// The report cast from Model.MailData, refreshed by UpdateModelAndParams and read by the event
    /// handler and by UpdateAndSpawnContent.
    /// </summary>
    IMailReportData _currentModel;

    protected override IPromise InitializeData()
    {
      // Runs first so _currentModel and the banner parameters are set before the banner is
      // spawned.
      UpdateModelAndParams();
      // The banner spawns before the sections; if details are still missing, UpdateAndSpawnContent
      // resolves at once and the banner is all that shows until the reply arrives.
      return Promise.Sequence(() => SpawnContentInLayout(Banner, Banner.Parameters), UpdateAndSpawnContent);
    }

    /// <summary>
    /// Only the reply for the report shown ends the wait; a reply for a different report leaves
    /// the listener in place.
    /// </summary>
    private void OnReportDetailsUpdatedEvent(ReportDetailsUpdatedEvent eventData)
    {
      if (_currentModel.Header.Id == eventData.MailReportData.Header.Id)
      {
        // Removed before the rebuild so that later replies for the same report do not trigger
        // another one.
        EventsManager.RemoveListener<ReportDetailsUpdatedEvent>(OnReportDetailsUpdatedEvent);
        UpdateAndSpawnContent();
      }
    }

    void UpdateModelAndParams()
    {
      // Dropping any earlier listener first means that switching to a report which already has
      // details leaves no listener behind from the previous one.
      EventsManager.RemoveListener<ReportDetailsUpdatedEvent>(OnReportDetailsUpdatedEvent);
      _currentModel = (IMailReportData)Model.MailData;
      Banner.Parameters.MailData = Model.MailData;
      if (!_currentModel.HasDetails)
      {
        EventsManager.AddListener<ReportDetailsUpdatedEvent>(OnReportDetailsUpdatedEvent);
        EventsManager.SendEvent(new GetReportDetailsRequestEvent().Set(Model.MailData, _currentModel.Header.Type));
      }
    }

    protected override void RemoveListeners()
    {
      base.RemoveListeners();
      EventsManager.RemoveListener<ReportDetailsUpdatedEvent>(OnReportDetailsUpdatedEvent);
    }

    public override void ApplyParameters(MailDataParameters parameters)
    {
      base.ApplyParameters(parameters);
      UpdateModelAndParams();
      // The banner is refreshed in place through its own ApplyParameters; UpdateAndSpawnContent
      // below only rebuilds the sections.
      Banner.As<MailReportBanner>().ApplyParameters(Banner.Parameters);
      UpdateAndSpawnContent();
    }

    IPromise UpdateAndSpawnContent()
    {
      // Clears before each rebuild, since this method runs again after the details reply and on
      // ApplyParameters.
      ClearWidgets();
      if (!_currentModel.HasDetails)
      {
        return Promise.Resolved();
      }
      // Deferred spawns, so Promise.Sequence starts each one only after the previous has resolved;
      // the order they are added is the display order.
      var actions = new List<Func<IPromise>>();
      var mailSystem = Systems.Get<MailSystem>();
      if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.BodyText))
      {
        // Body text is the only section formatted with links enabled; the list headers and the
        // all-troops-died text use LinkifyTextType.Disabled.
        SpecificHeader.Parameters.Text = mailSystem.GetTextWithFormatting(_currentModel.Header, MailContentType.BodyText, TextLink.LinkifyTextType.Enabled);
        actions.Add(() => SpawnContentInLayout(SpecificHeader, SpecificHeader.Parameters));
        UsedSlots.Add(SpecificHeader);
      }
      if (_currentModel.ResourceList != null)
      {
        ResourceList.Parameters.ListParameters = _currentModel.ResourceList;
        // The resource list header's content type comes from the configuration through
        // GetResourceListContentType instead of a fixed value.
        ResourceList.Parameters.HeaderLeftText = mailSystem.GetTextWithFormatting(_currentModel.Header, mailSystem.GetResourceListContentType(_currentModel.Configuration), TextLink.LinkifyTextType.Disabled);
        actions.Add(() => SpawnContentInLayout(ResourceList, ResourceList.Parameters));
        UsedSlots.Add(ResourceList);
      }
      if (_currentModel.AdditionalResourceList != null)
      {
        AdditionalResourceList.Parameters.ListParameters = _currentModel.AdditionalResourceList;
        AdditionalResourceList.Parameters.HeaderLeftText = mailSystem.GetTextWithFormatting(_currentModel.Header, MailContentType.AdditionalResourceList, TextLink.LinkifyTextType.Disabled);
        actions.Add(() => SpawnContentInLayout(AdditionalResourceList, AdditionalResourceList.Parameters));
        UsedSlots.Add(AdditionalResourceList);
      }
      if (_currentModel.ItemsList != null)
      {
        ItemsList.Parameters.ListParameters = _currentModel.ItemsList;
        ItemsList.Parameters.HeaderLeftText = mailSystem.GetTextWithFormatting(_currentModel.Header, MailContentType.ItemsList, TextLink.LinkifyTextType.Disabled);
        actions.Add(() => SpawnContentInLayout(ItemsList, ItemsList.Parameters));
        UsedSlots.Add(ItemsList);
      }
      // Battle results and the all-troops-died text are exclusive: with a configuration that has
      // both content types, only BattleResults is spawned.
      if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.BattleResults))
      {
        BattleResults.Parameters.MailData = Model.MailData;
        actions.Add(() => SpawnContentInLayout(BattleResults, BattleResults.Parameters));
        UsedSlots.Add(BattleResults);
      }
      else if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.AllTroopsDied))
      {
        AllTroopsDiedHeader.Parameters.Text = mailSystem.GetTextWithFormatting(_currentModel.Header, MailContentType.AllTroopsDied, TextLink.LinkifyTextType.Disabled);
        actions.Add(() => SpawnContentInLayout(AllTroopsDiedHeader, AllTroopsDiedHeader.Parameters));
        UsedSlots.Add(AllTroopsDiedHeader);
      }
      // The hero section needs both the Hero content type and HasHero; the troops section likewise
      // needs TroopsList and a non-null UnitsList.
      if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.Hero) && _currentModel.HasHero)
      {
        Hero.Parameters.ListParameters = _currentModel.HeroParameters;
        actions.Add(() => SpawnContentInLayout(Hero, Hero.Parameters));
        UsedSlots.Add(Hero);
      }
      if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.TroopsList) && _currentModel.UnitsList != null)
      {
        TroopsList.Parameters.ListParameters = _currentModel.UnitsList;
        actions.Add(() => SpawnContentInLayout(TroopsList, TroopsList.Parameters));
        UsedSlots.Add(TroopsList);
      }
      if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.ScoutingModules))
      {
        ScoutingModules.Parameters.MailData = Model.MailData;
        actions.Add(() => SpawnContentInLayout(ScoutingModules, ScoutingModules.Parameters));
        UsedSlots.Add(ScoutingModules);
      }

      if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.EquipmentModule))
      {
        actions.Add(() =>
        {
          // Equipment parameters are built when the spawn runs, reading _currentModel.Equipment at
          // that moment, with null as the second argument.
          return SpawnContentInLayout(EquipmentEntry, new PELSALIA.Millennium.Crafting.Widgets.Parameters.CraftingEquipmentEntryParameters(_currentModel.Equipment, null));
        });
        UsedSlots.Add(EquipmentEntry);
      }
      if (actions.Count > 0)
      {
        return Promise.Sequence(actions);
      }
      return Promise.Resolved();
    }

    public override void Dispose()
    {
      // Also dropped on disposal so a details reply that arrives later does not rebuild a disposed
      // widget.
      base.Dispose();
      EventsManager.RemoveListener<ReportDetailsUpdatedEvent>(OnReportDetailsUpdatedEvent);
    }
  }
}
