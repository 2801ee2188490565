/*
 * Opens a dialog for a new bookmark at the given coordinates. It prepares a Favorite bookmark with
 * the localized default name, lets the base dialog initialize and then spawns the shared content
 * with it. On confirm it validates the edited name and sends a create event with name, type and
 * position.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PELSALIA.Millennium
{
    public class CreateBookmarkDialog : DialogWidget<BookmarkDialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(BookmarkDialogContent))]
        protected SlotContent Content;
        [SerializeField] private LocalizationKey _defaultBookmarkName;

        protected override IPromise InitializeData()
        {
            WorldMapBookmark defaultBookmark = new WorldMapBookmark
            {
                WorldMapPosition = Model.WorldMapCoordinates,
                Type = WorldMapBookmarkType.Favorite,
                Name = _defaultBookmarkName.Text()
            };
        
            // Sequence makes the base setup finish before the content slot is filled.
            return Promise.Sequence(() => base.InitializeData(), 
                ()=>SpawnContentInLayout(Content, new BookmarkDialogContentParameters(defaultBookmark)));
        }

        protected override void OnAffirmative()
        {
            string bookmarkName = Content.As<BookmarkDialogContent>().CurrentBookmark.Name;
            // Only the name is passed through validation; type and position go into the event as
            // the content holds them.
            EventsManager.SendEvent(new CreateWorldMapBookmarkEvent().Set(Systems.Get<WorldMapSystem>().BookmarksController.GetValidatedBookmarkName(bookmarkName), Content.As<BookmarkDialogContent>().CurrentBookmark.Type, Content.As<BookmarkDialogContent>().CurrentBookmark.WorldMapPosition));
            Close();
        }
    }
}
