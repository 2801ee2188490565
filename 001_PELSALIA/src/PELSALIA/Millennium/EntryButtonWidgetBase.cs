/*
 * A generic entry button that spawns a button, a title, an optional subtitle, an optional icon and
 * an optional secondary icon into its layout slots from an EntryButtonWidgetParameters model.
 * InitializeData starts all spawns together and completes when the combined promise does. Optional
 * slots resolve at once when the model leaves them out. OnDataChanged afterwards only updates
 * slots that already have instances, and clicks forward the model's Id to the model's callback.
 */
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.UI.Widgets.Buttons.Customization;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class EntryButtonWidgetBase<T> : Widget<T> where T : EntryButtonWidgetParameters, new()
    {
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Action;
        
        [SerializeField] 
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Icon;
        
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Arrow;
        
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;
        
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent SubTitle;
    
        /// <summary>
        /// Last fallback for the secondary icon's sprite id when the model names no sprite.
        /// </summary>
        [SerializeField]
        private Sprite _defaultSecondaryIcon;
        
        protected override IPromise InitializeData()
        {
            Action.Parameters.Action = OnButtonClicked;
            Title.Parameters.Text = Model.Title;
            
            return Promise.All(
                SpawnContentInLayout(Action, Action.Parameters),
                SpawnContentInLayout(Title, Title.Parameters),
                SpawnSecondaryIcon(),
                SpawnIcon(),
                SpawnSubTitle() 
            );
        }

        protected override IPromise OnDataChanged()
        {
            // Only visibility and title text change here. A slot not spawned at initialization is
            // not spawned now, so an icon name set later shows no icon.
            if (Icon.contentInstance)
            {
                Icon.As<ImageWidget>().Visible = Model.IconName != string.Empty;
            }

            if (SubTitle.contentInstance)
            {
                SubTitle.As<LabelWidget>().Visible = Model.SubtTitle != string.Empty;
            }

            if (Title.contentInstance)
            {
                Title.As<LabelWidget>().SetText(Model.Title);
            }
            
            // Like the slots above, the arrow is checked for an instance here.
            if (Arrow.contentInstance)
            {
                // SpawnSecondaryIcon decides at initialization whether the arrow exists; here the
                // flag only toggles its visibility.
                SetVisibleSecondaryIcon(Model.SpawnSecondaryIcon);
            }

            return base.OnDataChanged();
        }

        private IPromise SpawnIcon()
        {
            if (Model.IconName != string.Empty)
            {
                Icon.Parameters.SpriteId = Model.IconName;
                return SpawnContentInLayout(Icon, Icon.Parameters);
            }
            
            return Promise.Resolved();
        }
        
        private IPromise SpawnSubTitle()
        {
            if (Model.SubtTitle != string.Empty)
            {
                SubTitle.Parameters.Text = Model.SubtTitle;
                return SpawnContentInLayout(SubTitle, SubTitle.Parameters);
            }
            
            return Promise.Resolved();
        }
        
        private IPromise SpawnSecondaryIcon()
        {
            if (Model.SpawnSecondaryIcon)
            {
                // Example: SecondaryIconName "" and SecondaryIcon null give the default sprite's
                // name, while any non-empty name takes priority.
                Arrow.Parameters.SpriteId = Model.SecondaryIconName != string.Empty ? Model.SecondaryIconName :
                    Model.SecondaryIcon != null ? Model.SecondaryIcon.name : _defaultSecondaryIcon.name;
                
                return SpawnContentInLayout(Arrow, Arrow.Parameters);
            }
            
            return Promise.Resolved();
        }
        
        private void OnButtonClicked()
        {
            Model.OnButtonClicked(Model.Id);
        }

        public void SetVisibleSecondaryIcon(bool visible)
        {
            Arrow.As<ImageWidget>().Visible = visible;
        }
        
        public void SetButtonStyle(DefaultButtonStyleConfig newButtonStyle)
        {
            Action.As<DefaultButtonWidget>().ApplyStyleConfig(newButtonStyle, true);
        }
    }
}
