/*
 * Extends the small consumable entry with a label that shows the consumable's localized effect
 * value. The label is filled at initialization and again whenever the consumable is switched.
 */
namespace ElroRia.Millenium.Consumables.Widgets
{
	using ElroRia.Millenium.Balancing.Metadata;
	using ElroRia.Moonshots.Millenium.Consumables;
	using ElroRia.Moonshots.Shared;
  using UnityEngine;

  public class ConsumableEntryMedium : ConsumableEntrySmall
  {
    [SerializeField]
    [SlotConstrain(typeof(LabelWidget))]
    protected LabelSlotContent EffectValue;

    protected override IPromise InitializeData()
    {
      var consumablesSystem = Systems.Get<ConsumablesSystem>();
      EffectValue.Parameters.LocalizedText = consumablesSystem.GetLocalizedEffectValue(Model.ConsumableWodId);

      // Base initialization and the label spawn run in parallel, and the returned promise resolves
      // when both are done.
      return Promise.All
      (
      base.InitializeData(),
      SpawnContentInLayout(EffectValue, EffectValue.Parameters)
      );

    }

    public override void SetConsumable(int consumableId)
    {
      base.SetConsumable(consumableId);

      var consumablesSystem = Systems.Get<ConsumablesSystem>();
      // base.SetConsumable has already stored the new id in Model, so this reads the new
      // consumable's effect value.
      EffectValue.As<LabelWidget>().SetText(consumablesSystem.GetLocalizedEffectValue(Model.ConsumableWodId));
    }
  }
}
