/*
 * Shows one location attached to a mail, either raw coordinates or a bookmark, and the icon and
 * name line depend on which is set. UpdateParams derives the label and icon parameters from the
 * model. InitializeData spawns the slots with those parameters, and ApplyParameters pushes them
 * into the existing widgets when the row is reused. The delete and go-to buttons are spawned only
 * when the model supplies the matching callback, and their clicks forward to those callbacks.
 */
using System;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Millenium.WorldMap;

namespace ElroRia.Millenium.Mail.Widgets
{
    public sealed class MailAttachmentEntry : ListEntry<MailAttachmentEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent Icon;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent TextLine0;
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent TextLine1;
        
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent Delete;
        
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent GoTo;
        
        [SerializeField]
        private ImageMoonshots _backImage;

        [SerializeField]
        private Sprite _coordinatesSprite;
        
        [SerializeField]
        private Sprite _bookmarkSprite;
        
        protected override IPromise InitializeData()
        {
            UpdateParams();
            // The button actions are set before spawning so the spawned buttons carry them.
            Delete.Parameters.Action = OnDeleteClicked;
            GoTo.Parameters.Action = OnGoToCoordinates;
            _backImage.Visible = Model.ShowBackground;

            // A missing callback yields an already resolved promise, so Promise.All still
            // completes without that button.
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Icon, Icon.Parameters),
                SpawnContentInLayout(TextLine0, TextLine0.Parameters),
                SpawnContentInLayout(TextLine1, TextLine1.Parameters),
                
                Model.Delete != null 
                    ? SpawnContentInLayout(Delete, Delete.Parameters) 
                    : Promise.Resolved(),
                
                Model.GoToCoordinates != null 
                    ? SpawnContentInLayout(GoTo, GoTo.Parameters) 
                    : Promise.Resolved() 
            );
        }
        
        public override void OnInitialized()
        {
            base.OnInitialized();
            // This runs after spawning, because the name label widget exists only then.
            DisableNameIfEmpty();
        }

        private void OnGoToCoordinates()
        {
            // Coordinates take precedence over the bookmark, as in UpdateParams, so the button
            // goes to the position the row displays.
            if (Model.Coordinates != null && Model.GoToCoordinates != null)
            {
                Model.GoToCoordinates(Model.Coordinates);
            }
            else if (Model.Bookmark != null && Model.GoToCoordinates != null)
            {
                Model.GoToCoordinates(Model.Bookmark.WorldMapPosition);
            }
        }

        private void OnDeleteClicked()
        {
            if (Model.Delete != null)
            {
                Model.Delete(Model);
            }
        }

        public override void ApplyParameters(MailAttachmentEntryParameters parameters)
        {
            base.ApplyParameters(parameters);
            
            // Model is reassigned before UpdateParams, which reads it.
            Model = parameters;
            UpdateParams();
            TextLine0.As<LabelWidget>().SetText(TextLine0.Parameters.Text);
            TextLine1.As<LabelWidget>().SetText(TextLine1.Parameters.Text);
            Icon.As<ImageWidget>().SetSprite(Icon.Parameters.Sprite);
            _backImage.Visible = Model.ShowBackground;

            DisableNameIfEmpty();
        }

        private void UpdateParams()
        {
            // Coordinates win when set, and otherwise the bookmark's position is used, so at least
            // one of the two must be present.
            var coordinates = (WorldMapCoordinates)(Model.Coordinates != null ? Model.Coordinates : Model.Bookmark.WorldMapPosition);
            
            TextLine1.Parameters.Text = coordinates.DisplayString;
            // Plain coordinates get an empty name, which DisableNameIfEmpty then hides.
            TextLine0.Parameters.Text = Model.Bookmark != null ? Model.Bookmark.Name : string.Empty;
            // The icon follows the same choice, showing the bookmark sprite whenever a bookmark
            // exists.
            Icon.Parameters.Sprite = Model.Bookmark != null ? _bookmarkSprite : _coordinatesSprite;
        }

        private void DisableNameIfEmpty()
        {
            // Hides the label when the name is empty and shows it otherwise, so a reused row
            // shows a bookmark's name.
            TextLine0.As<LabelWidget>().Visible = !string.IsNullOrEmpty(TextLine0.Parameters.Text);
        }
    }
}
