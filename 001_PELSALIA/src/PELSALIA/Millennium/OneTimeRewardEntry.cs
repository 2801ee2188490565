/*
 * Shows one reward row. The item's handler, looked up by WodId, supplies the name, the formatted
 * amount text and the icon. The labels spawn during InitializeData. The icon widget is fetched
 * asynchronously from OnInitialized and spawned into its slot once loaded, using parameters the
 * handler builds from the id and the original data.
 */
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.WodIdInfo;
using System;

namespace PELSALIA.Millennium {
  public class OneTimeRewardEntry: ListEntry<OneTimeRewardEntryParameters> {
    [SlotConstrain(typeof(LabelWidget))]
    [UnityEngine.SerializeField]
    protected LabelSlotContent DescriptionLabel;
    
    [SlotConstrain(typeof(Widget))]
    [UnityEngine.SerializeField]
    protected SlotContent Icon;
    
    [SlotConstrain(typeof(LabelWidget))]
    [UnityEngine.SerializeField]
    protected LabelSlotContent AmountLabel;
    
    private IItemWodHandler _handler;

    protected override IPromise InitializeData() {
      _handler = Systems.Get<WodIdInfoProvider>().GetHandler(Model.WodId);
      DescriptionLabel.Parameters.Text = _handler.GetName(Model.WodId);
      AmountLabel.Parameters.LocalizedText = _handler.GetFormattedRewardAmount(Model.AmountLocalizedText);

      return Promise.All(
        base.InitializeData(),
        SpawnContentInLayout(DescriptionLabel, DescriptionLabel.Parameters),
        SpawnContentInLayout(AmountLabel, AmountLabel.Parameters));
    }

    private void OnIconWidgetLoaded(Widget widget) {
      Icon.Content = widget;
      SpawnContentInLayout(Icon, _handler.GetIconWidgetParameters(Model.WodId, Model.OriginalData));
    }

    public override void OnInitialized() {
      base.OnInitialized();
      _handler.GetIconWidget().Then(OnIconWidgetLoaded, FailCallback);

      // The amount slot is shown only for a positive amount, so an Amount of 0 hides it.
      _layoutInstance.GetSlot(AmountLabel).gameObject.SetActive(Model.Amount > 0);
    }

    void FailCallback(Exception exception) { }

    /// <summary>
    /// Repeats the lookups from Model and pushes the new label text into the existing label widgets
    /// instead of respawning them, then reloads the icon.
    /// </summary>
    public override void ApplyParameters(OneTimeRewardEntryParameters parameters) {
      _handler = Systems.Get<WodIdInfoProvider>().GetHandler(Model.WodId);
      DescriptionLabel.Parameters.Text = _handler.GetName(Model.WodId);
      AmountLabel.Parameters.LocalizedText = _handler.GetFormattedRewardAmount(Model.AmountLocalizedText);
      AmountLabel.As<LabelWidget>().ApplyParameters(AmountLabel.Parameters);
      DescriptionLabel.As<LabelWidget>().ApplyParameters(DescriptionLabel.Parameters);
      _handler.GetIconWidget().Then(OnIconWidgetLoaded, FailCallback);
      _layoutInstance.GetSlot(AmountLabel).gameObject.SetActive(Model.Amount > 0);
    }
  }
}
