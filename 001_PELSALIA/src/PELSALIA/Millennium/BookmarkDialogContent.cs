/*
 * Is the body shared by the create and edit bookmark dialogs: a coordinates label, a name field
 * and three toggles for the bookmark type. SpawnContent copies the model's bookmark into
 * CurrentBookmark, so edits go to the copy and the owning dialog reads them from there on confirm.
 * The toggles share one ToggleGroup and are spawned together; OnInitialized, which follows
 * spawning, then switches on the toggle that matches the starting type. Each toggle handler sets
 * the type and refreshes the highlight colours of all three.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class BookmarkDialogContent : DialogWidgetBase<BookmarkDialogContentParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _coordinates;

        [SerializeField, SlotConstrain(typeof(InputFieldWidget))]
        private InputFieldSlotContent _bookmarkNameInput;

        [SerializeField, SlotConstrain(typeof(ToggleWidget))]
        private ToggleSlotContent _friendToggle;

        [SerializeField, SlotConstrain(typeof(ToggleWidget))]
        private ToggleSlotContent _enemyToggle;

        [SerializeField, SlotConstrain(typeof(ToggleWidget))]
        private ToggleSlotContent _favoriteToggle;

        [SerializeField] private LocalizationKey _locationFormatLocId;

        /// <summary>
        /// Working copy that the name field and toggles write into; the owning dialog reads it in
        /// OnAffirmative.
        /// </summary>
        public WorldMapBookmark CurrentBookmark;
		private ToggleGroup _toggleGroup;


        protected override IPromise InitializeData()
        {
            // Must be read before SpawnContent, which passes the group to all three toggles so
            // only one can be on.
            _toggleGroup = GetComponent<ToggleGroup>();

            return SpawnContent();
        }

        IPromise SpawnContent()
        {
            // A new object is built so that changes in the dialog do not alter the bookmark passed
            // in through the model.
            CurrentBookmark = new WorldMapBookmark
            {
                Name = Model.CurrentBookmark.Name,
                Type = Model.CurrentBookmark.Type,
                WorldMapPosition = (WorldMapCoordinates)Model.CurrentBookmark.WorldMapPosition,
                Id = Model.CurrentBookmark.Id
            };

            // The localized format gets the region id and the tile's X and Y in that order.
            _coordinates.Parameters.Text = _locationFormatLocId.Text(CurrentBookmark.WorldMapPosition.RegionId, CurrentBookmark.WorldMapPosition.TilePosition.X, CurrentBookmark.WorldMapPosition.TilePosition.Y);
            
            _bookmarkNameInput.Parameters.OnValidateAction = BookmarkNameChanged;
            _bookmarkNameInput.Parameters.InputFieldText.Text = CurrentBookmark.Name;

            _friendToggle.Parameters.SetParameters(FriendToggleStateChanged, _toggleGroup);
            _favoriteToggle.Parameters.SetParameters(FavoriteToggleStateChanged, _toggleGroup);
            _enemyToggle.Parameters.SetParameters(EnemyToggleStateChanged, _toggleGroup);
            
            // The returned promise completes once all five slot contents have been spawned.
            return Promise.All(
                SpawnContentInLayout(_friendToggle, _friendToggle.Parameters),
                SpawnContentInLayout(_enemyToggle, _enemyToggle.Parameters),
                SpawnContentInLayout(_favoriteToggle, _favoriteToggle.Parameters),
                SpawnContentInLayout(_bookmarkNameInput, _bookmarkNameInput.Parameters),
                SpawnContentInLayout(_coordinates, _coordinates.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Runs after spawning, so the toggle widgets exist when their starting state is set.
            _enemyToggle.As<ToggleWidget>().SetOn(CurrentBookmark.Type == WorldMapBookmarkType.Enemy);
            _friendToggle.As<ToggleWidget>().SetOn(CurrentBookmark.Type == WorldMapBookmarkType.Friend);
            _favoriteToggle.As<ToggleWidget>().SetOn(CurrentBookmark.Type == WorldMapBookmarkType.Favorite);
        }

        void BookmarkNameChanged(string newName)
        {
            CurrentBookmark.Name = newName;
        }

        void FriendToggleStateChanged(bool state)
        {
            // The handler ignores the "off" call a toggle gets when another toggle in the group
            // takes over; only the newly selected toggle changes the type.
            if (state)
            {
                CurrentBookmark.Type = WorldMapBookmarkType.Friend;
                SetBackgroundColors(CurrentBookmark.Type);
            }
        }

        void EnemyToggleStateChanged(bool state)
        {
            if (state)
            {
                CurrentBookmark.Type = WorldMapBookmarkType.Enemy;
                SetBackgroundColors(CurrentBookmark.Type);
            }
        }

        void FavoriteToggleStateChanged(bool state)
        {
            if (state)
            {
                CurrentBookmark.Type = WorldMapBookmarkType.Favorite;
                SetBackgroundColors(CurrentBookmark.Type);
            }
        }

        /// <summary>
        /// Highlights the toggle matching the given type and clears the other two.
        /// </summary>
        void SetBackgroundColors(WorldMapBookmarkType worldmapBookmarkType)
        {
            _friendToggle.As<ToggleWidget>().SetBackgroundColor(worldmapBookmarkType == WorldMapBookmarkType.Friend);
            _enemyToggle.As<ToggleWidget>().SetBackgroundColor(worldmapBookmarkType == WorldMapBookmarkType.Enemy);
            _favoriteToggle.As<ToggleWidget>().SetBackgroundColor(worldmapBookmarkType == WorldMapBookmarkType.Favorite);

        }
    }

    public class BookmarkDialogContentParameters : WidgetParameters
    {
        public BookmarkDialogContentParameters(WorldMapBookmark currentBookmark)
        {
            CurrentBookmark = currentBookmark;
        }

        /// <summary>
        /// Gives an empty bookmark so Model.CurrentBookmark is never null when no bookmark is
        /// passed.
        /// </summary>
        public BookmarkDialogContentParameters()
        {
            CurrentBookmark = new WorldMapBookmark();
        }

        public WorldMapBookmark CurrentBookmark { get; private set; }
    }
}
