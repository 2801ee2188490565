/*
 * Draws a consumable from four image slots. Background, decoration and border are sliced images
 * tinted with the consumable's tier colors, and the base item shows the consumable's core icon
 * sprite. InitializeData configures and spawns the slots, and OnInitialized then loads the icon.
 * SetConsumable later recolors the spawned images and reloads the icon in place. The core icon
 * name is kept in a field between these calls.
 */
namespace ElroRia.Millenium.Consumables.Widgets
{
  using UnityEngine;
	using UnityEngine.UI;
  using ElroRia.Millenium.Balancing.Metadata;
	using ElroRia.Moonshots.Shared;
	using ElroRia.Moonshots.Millenium.Consumables;
	using ElroRia.Moonshots.Millenium.Consumables.Metadata;

  public class ConsumableEntrySmall : Widget<ConsumableEntrySmallParameters>
  {
    [SerializeField]
	[SlotConstrain(typeof(ImageWidget))]
    private ImageSlotContent _background;

	[SlotConstrain(typeof(ImageWidget))]
	[SerializeField]
    private ImageSlotContent _decoration;

    [SerializeField]
	[SlotConstrain(typeof(ImageWidget))]
    private ImageSlotContent _border;

    [SerializeField]
	[SlotConstrain(typeof(ImageWidget))]
    private ImageSlotContent _baseItem;


    /// <summary>
    /// Set by InitializeData or SetConsumable and read when the icon sprite is requested;
    /// InitializeData leaves it unset for a consumable of type None.
    /// </summary>
    private string _consumableNameCoreIconName;

    protected override IPromise InitializeData()
    {
      var consumablesSystem = Systems.Get<ConsumablesSystem>();

      ConsumableType consumableType = consumablesSystem.GetConsumableType(Model.ConsumableWodId);
      // A consumable of type None returns before any tinting or slot spawning.
      if (consumableType == ConsumableType.None)
      {
        return Promise.Resolved();
      }

      _consumableNameCoreIconName = consumablesSystem.GetCoreIcon(Model.ConsumableWodId);

      var itemFillColor = consumablesSystem.GetConsumableTierColor(Model.ConsumableWodId);

      // All three frame images are drawn sliced, and only the background fills its center.
      _background.Parameters.FillCenter = true;
      _background.Parameters.ImageType = Image.Type.Sliced;
      _decoration.Parameters.ImageType = Image.Type.Sliced;
      _border.Parameters.ImageType = Image.Type.Sliced;

      _background.Parameters.Color = itemFillColor.Fill;
      _decoration.Parameters.Color = itemFillColor.Decoration;
      _border.Parameters.Color = itemFillColor.Border;

      var spright = Promise.Resolved();

      return Promise.All
      (
      SpawnContentInLayout(_background, _background.Parameters),
      SpawnContentInLayout(_decoration, _decoration.Parameters),
      SpawnContentInLayout(_border, _border.Parameters),
      SpawnContentInLayout(_baseItem, _baseItem.Parameters),
      spright
	  );
    }

    public override void OnInitialized()
    {
      base.OnInitialized();

      // Loads the icon after base initialization, once InitializeData has spawned the base item
      // slot.
      SetImageWidgetImage(_consumableNameCoreIconName, _baseItem.As<ImageWidget>());
    }

    private void SetImageWidgetImage(string imageId, ImageWidget widget)
    {
      // The sprite request is not awaited; the sprite is renamed to its id and set on the widget
      // when it arrives.
      AssetProvider.GetSprite(imageId)
        .Then(sprite =>
        {
			sprite.name = imageId;
          widget.SetSprite(sprite);
        }, null);
    }

    /// <summary>
    /// Switches an already spawned entry to another consumable. It stores the id in the model,
    /// recolors the three tinted widgets directly instead of through their parameters, and reloads
    /// the icon. The medium entry overrides this to also update its label.
    /// </summary>
    public virtual void SetConsumable(int consumableId)
    {
      var consumablesSystem = Systems.Get<ConsumablesSystem>();

      Model.ConsumableWodId = consumableId;

      _consumableNameCoreIconName = consumablesSystem.GetCoreIcon(Model.ConsumableWodId);

      var itemFillColor = consumablesSystem.GetConsumableTierColor(Model.ConsumableWodId);
      _background.As<ImageWidget>().SetColor(itemFillColor.Fill);
      _decoration.As<ImageWidget>().SetColor(itemFillColor.Decoration);
      _border.As<ImageWidget>().SetColor(itemFillColor.Border);

      SetImageWidgetImage(_consumableNameCoreIconName, _baseItem.As<ImageWidget>());
    }
  }

  #region Parameters

  /// <summary>
  /// Serializable parameters holding the consumable id. Set returns the instance, so new
  /// ConsumableEntrySmallParameters().Set(id) can be passed straight to a spawn.
  /// </summary>
  [System.Serializable]
  public class ConsumableEntrySmallParameters : WidgetParameters
  {
    public int ConsumableWodId = 0;

    public ConsumableEntrySmallParameters Set(int consumableId)
    {
      ConsumableWodId = consumableId;
      return this;
    }
  }
  #endregion
}
