/*
 * Dialog for adding a bookmark at the coordinates in its parameters. It first runs the base dialog
 * setup, then spawns the bookmark form with a new favorite bookmark named DefaultBookmark. On
 * confirm it reads the bookmark edited in the form, sends a create event and closes.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Millenium.WorldMap.Bookmarks;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Widgets.BookmarkDialogs;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Widgets.BookmarkDialogs
{
    public class CreateBookmarkDialog : DialogWidget<BookmarkDialogParameters>
    {
        [SlotConstrain(typeof(BookmarkDialogContent))] [UnityEngine.SerializeField]
        protected SlotContent Content;

        protected override IPromise InitializeData()
        {
            // Sequence makes the form spawn only after the base initialization has finished.
            return Promise.Sequence(() => { return base.InitializeData(); } ,() =>
                SpawnContentInLayout(Content,
                    new BookmarkDialogContentParameters(new WorldMapBookmark
                    {
                        BookmarkCoordinates = Model.WorldMapCoordinates,
                        BookmarkType = WorldMapBookmarkType.BOOKMARK_FAVORITE, BookmarkName = "DefaultBookmark"
                    }))
            );
        }

        protected override void OnAffirmative()
        {
            var bookmarkName = Content.As<BookmarkDialogContent>().CurrentBookmark.BookmarkName;

            // The typed name goes through the bookmarks controller's GetValidatedBookmarkName
            // before it is sent. No bookmark id is passed here, whereas the update event does
            // carry one.
            EventsManager.SendEvent(new CreateWorldMapBookmarkEvent().Set(
                Systems.Get<WorldMapSystem>()
                    .BookmarksController.GetValidatedBookmarkName(bookmarkName),
                Content.As<BookmarkDialogContent>().CurrentBookmark.BookmarkType,
                Content.As<BookmarkDialogContent>().CurrentBookmark.BookmarkCoordinates));
            Close();
        }
    }
}
