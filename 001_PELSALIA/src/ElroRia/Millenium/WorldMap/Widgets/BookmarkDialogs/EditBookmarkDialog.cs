/*
 * Dialog for changing the bookmark that already exists at the coordinates in its parameters. After
 * the base setup it looks that bookmark up and hands it to the bookmark form. On confirm it sends
 * an update event with the form's bookmark, id included, and closes.
 */
using ElroRia.Moonshots.Millenium.WorldMap.Bookmarks;
using ElroRia.Millenium.WorldMap.Widgets.BookmarkDialogs;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Widgets.BookmarkDialogs
{
    public class EditBookmarkDialog : DialogWidget<BookmarkDialogParameters>
    {
        [SlotConstrain(typeof(BookmarkDialogContent))] [SerializeField]
        protected SlotContent Content;

        protected override IPromise InitializeData()
        {
            return Promise.Sequence(() => { return base.InitializeData(); },
                () => SpawnContentInLayout(Content,
                    new BookmarkDialogContentParameters(InitializeCurrentBookmark()))
            );
        }

        protected WorldMapBookmark InitializeCurrentBookmark()
        {
            // HasBookmark returns the bookmark at these coordinates or null. A null result stops
            // here with a NullReferenceException, because the dialog has nothing to edit.
            var bookmark = Systems.Get<WorldMapSystem>().BookmarksController.HasBookmark(Model.WorldMapCoordinates);
            if (bookmark != null)
            {
                return bookmark;
            }

            throw new System.NullReferenceException(
                "Attempting to Edit a Bookmark that doesn't exist. How did you do this?!");
        }

        protected override void OnAffirmative()
        {
            var worldMapBookmark = Content.As<BookmarkDialogContent>().CurrentBookmark;
            EventsManager.SendEvent(new UpdateWorldMapBookmarkEvent().Set(worldMapBookmark.BookmarkId,
                worldMapBookmark.BookmarkName, worldMapBookmark.BookmarkType, worldMapBookmark.BookmarkCoordinates));
            Close();
        }
    }
}
