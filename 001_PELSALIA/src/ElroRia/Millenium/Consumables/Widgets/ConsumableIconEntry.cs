/*
 * Shows a consumable as layered images: background, decoration and border tinted with the
 * consumable's tier colours, with its core icon on top. InitializeData configures the four image
 * slots and spawns them together, and once that finishes OnInitialized loads the core icon sprite
 * into the spawned base image. SetConsumable switches an already spawned widget to another
 * consumable by recolouring the slots and reloading the icon, and OnDataChanged routes model
 * changes through it. The icon name is kept in a field, so the value read in InitializeData is
 * still available in OnInitialized.
 */
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Consumables.Widgets
{
    public class ConsumableIconEntry : Widget<ItemParameters>
    {
        #region Private Serialized Fields

        [SerializeField] [SlotConstrain(typeof (ImageWidget))]
        private ImageSlotContent _background;

        [SerializeField] [SlotConstrain(typeof (ImageWidget))]
        private ImageSlotContent _decoration;

        [SerializeField] [SlotConstrain(typeof (ImageWidget))]
        private ImageSlotContent _border;

        [SerializeField] [SlotConstrain(typeof (ImageWidget))]
        private ImageSlotContent _baseItem;

        #endregion
        
        /// <summary>
        /// Sprite id of the current consumable's core icon, written before the sprite is requested
        /// in InitializeData and SetConsumable.
        /// </summary>
        private string _consumableNameCoreIconName;
        
        protected override IPromise InitializeData()
        {
            var consumablesSystem = Systems.Get<ConsumablesSystem>();
            
            _consumableNameCoreIconName = consumablesSystem.GetCoreIcon(Model.ItemId);
            
            // All three tinted layers are sliced, but only the background is told to fill its
            // centre.
            _background.Parameters.FillCenter = true;
            _background.Parameters.ImageType = Image.Type.Sliced;

            _decoration.Parameters.ImageType = Image.Type.Sliced;
            _border.Parameters.ImageType = Image.Type.Sliced;

            var tierColor = consumablesSystem.GetConsumableTierColor(Model.ItemId);
            // A null tier colour leaves the default slot colours here, and SetConsumable
            // leaves the current colours in place.
            if (tierColor != null)
            {
                _background.Parameters.Color = tierColor.Fill;
                _decoration.Parameters.Color = tierColor.Decoration;
                _border.Parameters.Color = tierColor.Border;
            }

            var parameterPromise = Promise.Resolved();
            
            // Resolves once all four slots have spawned. The slot widgets exist only after this
            // point, which is why the icon is set in OnInitialized and not here.
            return Promise.All(
                SpawnContentInLayout(_background, _background.Parameters),
                SpawnContentInLayout(_decoration, _decoration.Parameters),
                SpawnContentInLayout(_border, _border.Parameters),
                SpawnContentInLayout(_baseItem, _baseItem.Parameters),
                parameterPromise
            );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // _baseItem.As<ImageWidget>() needs the spawned widget, so this step cannot move into
            // InitializeData.
            SetImageWidgetImage(_consumableNameCoreIconName, _baseItem.As<ImageWidget>());
        }

        protected override IPromise OnDataChanged()
        {
            // Applies the current Model.ItemId to the live widgets before the base handling runs.
            SetConsumable(Model.ItemId);
            return base.OnDataChanged();
        }

        private void SetImageWidgetImage(string imageId, ImageWidget widget)
        {
            // The sprite loads asynchronously, so the widget is checked for null when the sprite
            // arrives, not when the request is made.
            AssetProvider.GetSprite(imageId)
                .Then(sprite =>
                {
                    if (widget != null)
                    {
                        widget.SetSprite(sprite);
                    }
                });
        }

        /// <summary>
        /// Works on slots that have already spawned, so it belongs after initialization. Subclasses
        /// extend it to refresh their extra slots.
        /// </summary>
        public virtual void SetConsumable(int consumableId)
        {
            var consumablesSystem = Systems.Get<ConsumablesSystem>();
            
            // Writing the model first makes later reads of Model.ItemId, including those in
            // subclass overrides, see the new consumable.
            Model.ItemId = consumableId;
            
            _consumableNameCoreIconName = consumablesSystem.GetCoreIcon(Model.ItemId);
            
            var tierColor = consumablesSystem.GetConsumableTierColor(Model.ItemId);

            if (tierColor != null)
            {
                _background.As<ImageWidget>().SetColor(tierColor.Fill);
                _decoration.As<ImageWidget>().SetColor(tierColor.Decoration);
                _border.As<ImageWidget>().SetColor(tierColor.Border);
            }

            SetImageWidgetImage(_consumableNameCoreIconName, _baseItem.As<ImageWidget>());
        }
    }
}
