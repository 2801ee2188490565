/*
 * Opens a dialog for the bookmark already stored at the given coordinates. The bookmark is looked
 * up before the content spawns; the content edits a copy of it. On confirm the dialog sends an
 * update event with the bookmark's id and new values, then hands the edited copy to the bookmarks
 * controller.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PELSALIA.Millennium
{
    public class EditBookmarkDialog : DialogWidget<BookmarkDialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(BookmarkDialogContent))]
        protected SlotContent Content;

        protected override IPromise InitializeData()
        {
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(Content, new BookmarkDialogContentParameters(InitializeCurrentBookmark())));
        }

        protected WorldMapBookmark InitializeCurrentBookmark()
        {
            // HasBookmark gives the stored bookmark at these coordinates, or null when there is
            // none.
            WorldMapBookmark bookmark = Systems.Get<WorldMapSystem>().BookmarksController.HasBookmark(Model.WorldMapCoordinates);
            if (bookmark != null)
                return bookmark;

            // Opening this dialog requires a bookmark at the coordinates; without one,
            // initialization throws.
            throw new System.NullReferenceException("Attempting to Edit a Bookmark that doesn't exist. How did you do this?!");
        }

        protected override void OnAffirmative()
        {
            WorldMapBookmark currentBookmark = Content.As<BookmarkDialogContent>().CurrentBookmark;
            EventsManager.SendEvent(new UpdateWorldMapBookmarkEvent().Set(currentBookmark.Id, currentBookmark.Name, currentBookmark.Type, currentBookmark.WorldMapPosition));
            // The controller gets the copy holding the edits, because the content never wrote to
            // the stored bookmark.
            Systems.Get<WorldMapSystem>().BookmarksController.UpdateWorldmapBookmark(currentBookmark);
            Close();
        }
    }
}
