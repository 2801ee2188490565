/*
 * An info box section showing the formatted coordinates of Model.Coordinates, a region name label
 * and a bookmark button. When pressed, the button sends an OpenDialog event for the edit dialog if
 * a bookmark already exists at those coordinates, and for the create dialog otherwise. This is the
 * same selection BookmarkButtonWidget makes. The region name label is spawned with its serialized
 * parameters; no text is set for it here.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.UI.Widgets.Dialogs;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class InfoBoxBookmark : Widget<InfoBoxParameters>
    {
        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        private ExpandingButtonSlotContent _bookmarkButton;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _coordinate;
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _regionName;
        
        [SerializeField] 
        protected AssetReference CreateBookmarkDialog;
        
        [SerializeField] 
        protected AssetReference EditBookmarkDialog;
        
        protected override IPromise InitializeData()
        {
            // The coordinate text and the button action must be set before spawning, since the
            // spawned widgets take these parameters.
            _coordinate.Parameters.Text = Systems.Get<WorldMapSystem>().WorldMapHelper.GetCoordinatesString(Model.Coordinates);

            _bookmarkButton.Parameters.Action = BookmarkButtonPressed;
            
            return Promise.All(SpawnContentInLayout(_regionName, _regionName.Parameters),
                (SpawnContentInLayout(_bookmarkButton, _bookmarkButton.Parameters)),
                (SpawnContentInLayout(_coordinate, _coordinate.Parameters)));
        }
        
        private void BookmarkButtonPressed()
        {
            // The bookmark lookup runs at press time, so a bookmark created after the box opened
            // leads to the edit dialog.
            var bookmark = Systems.Get<WorldMapSystem>().BookmarksController.HasBookmark(Model.Coordinates);
            var dialogName = bookmark != null ? EditBookmarkDialog : CreateBookmarkDialog;
            
            EventsManager.SendEvent(new OpenDialog().Set(dialogName.AssetName, new BookmarkDialogParameters(Model.Coordinates)));
        }
    }
}
