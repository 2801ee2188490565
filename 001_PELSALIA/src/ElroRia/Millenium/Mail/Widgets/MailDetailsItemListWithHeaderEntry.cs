/*
 * List entry that shows one reward row in a mail: a name label, an amount label, a primary icon
 * and an optional secondary icon. InitializeData fills the label parameters from the Model and
 * spawns both labels, and OnInitialized then creates the primary icon and sets the secondary one.
 * ApplyParameters reuses an entry that is already built, updating its labels in place. Names and
 * primary icons come from the consumables system first and fall back to the stats system's
 * resource model for the same id.
 */
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public class MailDetailsItemListWithHeaderEntry : ListEntry<MailDetailsItemListEntryParameters>
    {
        [SerializeField,
         SlotConstrain(typeof(ConsumableIconEntry))
        ] protected SlotContent Icon;
        
        [SerializeField,
         SlotConstrain(typeof(LabelWidget))
        ] protected LabelSlotContent DescriptionLabel;
         
        [SerializeField,
         SlotConstrain(typeof(LabelWidget))
        ] protected LabelSlotContent AmountLabel;
        
        [SerializeField,
         SlotConstrain(typeof(ImageWidget))
        ] protected SlotContent Image;
        
        [SerializeField,
         SlotConstrain(typeof(ImageWidget))
        ] protected ImageSlotContent SecondIcon;
       
        [SerializeField]protected LocalizationKey _amountFormatLocKey;

        protected override IPromise InitializeData()
        {
            DescriptionLabel.Parameters.Text = GetRewardName(Model.ConsumableWodId);
            // With no formatted amount text, the amount label keeps the parameters serialized on
            // the slot.
            if (!string.IsNullOrEmpty(Model.RewardAmountLocalizedText))
            {
                AmountLabel.Parameters.LocalizedText = _amountFormatLocKey.Text(Model.RewardAmountLocalizedText);
            }

            // Only null falls back to the existing sprite id, so an empty string overwrites it;
            // SetSecondaryIcon treats empty as no icon.
            SecondIcon.Parameters.SpriteId = Model.IconSpriteId ?? SecondIcon.Parameters.SpriteId;
            return Promise.All
            (
                base.InitializeData(),
                SpawnContentInLayout(DescriptionLabel, DescriptionLabel.Parameters),
                SpawnContentInLayout(AmountLabel, AmountLabel.Parameters)
            );
        }

        /// <summary>
        /// Callers in this class pass Model.ConsumableWodId, so both lookups use the same id. The
        /// result stays null or empty when neither the consumables system nor a resource model has
        /// a name.
        /// </summary>
        public string GetRewardName(int id)
        {
            string text = Systems.Get<ConsumablesSystem>().GetLocalizedLongName(Model.ConsumableWodId);
            if(string.IsNullOrEmpty(text))
            {
                ResourceModel resourceModel = Systems.Get<MillenniumStatsSystem>().GetResourceModelByStatId(id);
                if (resourceModel != null)
                {
                    text = resourceModel.Name;
                }
            }
            return text;
        }

        /// <summary>
        /// A core icon from the consumables system means the id is shown as an item in the Icon
        /// slot. Otherwise the icon is drawn as a plain image from the resource model's icon id,
        /// with a null or empty sprite id if no model matches. Neither spawn promise is awaited.
        /// </summary>
        public void CreatePrimaryIcon( int id)
        {
            string text = Systems.Get<ConsumablesSystem>().GetCoreIcon(id);
            if (string.IsNullOrEmpty(text))
            {
                ResourceModel resourceModel = Systems.Get<MillenniumStatsSystem>().GetResourceModelByStatId(id);
                
                if (resourceModel != null)
                {
                    text = resourceModel.IconId;
                }

                SpawnContentInLayout(
                    Image, 
                    new ImageParameters
                    {
                        SpriteId   = text,   PreserveAspect = true,
                        FillCenter = true
                    });
            }
            else
                SpawnContentInLayout(Icon, new ItemParameters
                {
                    ItemId = id,
                });
        }
        
        /// <summary>
        /// With a non-empty sprite id, the first call spawns the image and later calls update it.
        /// With a null or empty id, an existing image is hidden and nothing happens when no image
        /// was spawned.
        /// </summary>
        public void SetSecondaryIcon()
        {
            var iconWidget = SecondIcon.As<ImageWidget>();
            if (!string.IsNullOrEmpty(Model.IconSpriteId))
            {
                if (iconWidget == null)
                {
                    // The first spawn uses SecondIcon.Parameters, whose SpriteId InitializeData
                    // already took from the Model, so no update is needed before returning.
                    SpawnContentInLayout(SecondIcon, SecondIcon.Parameters);
                    return;
                }
                
                SecondIcon.Parameters.SpriteId = Model.IconSpriteId;
                SecondIcon.As<ImageWidget>().UpdateData(SecondIcon.Parameters);
            }
            else
            {
                if (iconWidget == null)
                {
                    return;
                }
                
                // Hiding instead of disposing keeps the widget, so a later call can reuse it.
                iconWidget.Visible = false;
            }
        }
        
        public override void OnInitialized()
        {
            base.OnInitialized();
            // The icons are set up here and not in InitializeData, so their spawns are not part of
            // the promise InitializeData returns.
            CreatePrimaryIcon(Model.ConsumableWodId);
            SetSecondaryIcon();
        }

        /// <summary>
        /// The parameters become the Model, which the labels and the secondary icon are read from.
        /// </summary>
        public override void ApplyParameters(MailDetailsItemListEntryParameters parameters)
        {
            // Both labels must already be spawned, since their LabelWidget instances are used
            // directly. The primary icon is not rebuilt; only the labels and the secondary icon
            // change.
            Model = parameters;
            DescriptionLabel.Parameters.Text = GetRewardName(Model.ConsumableWodId);
            if (!string.IsNullOrEmpty(Model.RewardAmountLocalizedText))
            {
                AmountLabel.Parameters.LocalizedText = _amountFormatLocKey.Text(Model.RewardAmountLocalizedText);
            }
            
            DescriptionLabel.As<LabelWidget>().ApplyParameters(DescriptionLabel.Parameters);
            AmountLabel.As<LabelWidget>().ApplyParameters(AmountLabel.Parameters);
            SetSecondaryIcon();
        }
    }
}
