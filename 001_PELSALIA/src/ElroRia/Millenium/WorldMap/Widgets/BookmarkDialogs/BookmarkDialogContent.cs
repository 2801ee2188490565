/*
 * Fills the bookmark form shared by the create and edit dialogs: a coordinates label, a name field
 * and three type toggles that exclude each other. InitializeData fetches the ToggleGroup, then
 * SpawnContent takes the bookmark from the parameters, wires each slot to a handler and spawns all
 * five slots. OnInitialized then switches on the toggle that matches the bookmark's type. The
 * handlers write the typed name and the chosen type back into CurrentBookmark, which the owning
 * dialog reads when the player confirms.
 */
using ElroRia.Moonshots.Millenium.WorldMap.Bookmarks;
using ElroRia.Millenium.WorldMap.Widgets.BookmarkDialogs;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.WorldMap.Widgets.BookmarkDialogs
{
    public class
        BookmarkDialogContent : DialogWidgetBase<BookmarkDialogContentParameters>
    {
        [SlotConstrain(typeof(LabelWidget))] [SerializeField]
        private LabelSlotContent _coordinates;

        [SlotConstrain(typeof(InputFieldWidget))] [SerializeField]
        private InputFieldSlotContent _bookmarkNameInput;

        [SlotConstrain(typeof(ToggleWidget))] [SerializeField]
        private ToggleSlotContent _friendToggle;

        [SlotConstrain(typeof(ToggleWidget))] [SerializeField]
        private ToggleSlotContent _enemyToggle;

        [SlotConstrain(typeof(ToggleWidget))] [SerializeField]
        private ToggleSlotContent _favoriteToggle;

        /// <summary>
        /// Read from this GameObject in InitializeData. It must be set before SpawnContent runs,
        /// because every toggle is handed this group there, and the shared group is what makes the
        /// three toggles exclusive.
        /// </summary>
        private ToggleGroup _toggleGroup;
        [SerializeField] private LocalizationKey _locationFormatLocId;

        /// <summary>
        /// Holds the bookmark that the handlers write into and that the create and edit dialogs
        /// read in OnAffirmative. It is assigned from the parameters in SpawnContent, so it is not
        /// set before initialization.
        /// </summary>
        public WorldMapBookmark CurrentBookmark;

        protected override IPromise InitializeData()
        {
            _toggleGroup = GetComponent<ToggleGroup>();
            return SpawnContent();
        }


        private IPromise SpawnContent()
        {
            CurrentBookmark = Model.CurrentBookmark;
            // The localized format receives region id, X and Y in that order, so the format's
            // placeholders must follow that order.
            _coordinates.Parameters.Text = _locationFormatLocId.Text(CurrentBookmark.BookmarkCoordinates.RegionId,
                CurrentBookmark.BookmarkCoordinates.X, CurrentBookmark.BookmarkCoordinates.Y);

            // The bookmark name is updated only through this callback.
            _bookmarkNameInput.Parameters.OnValidateAction = BookmarkNameChanged;

            #region IsInEdit

            _bookmarkNameInput.Parameters.InputFieldText.Text = CurrentBookmark.BookmarkName;

            #endregion

            // Callbacks and the shared group are set before the toggles are spawned below, so each
            // widget is created with them already in place.
            _friendToggle.Parameters.SetParameters(FriendToggleStateChanged, _toggleGroup);
            _favoriteToggle.Parameters.SetParameters(FavoriteToggleStateChanged, _toggleGroup);
            _enemyToggle.Parameters.SetParameters(EnemyToggleStateChanged, _toggleGroup);
            // Combines the five spawns into the single promise returned to InitializeData.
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
            // Runs after the slots exist. Exactly one toggle is switched on when the type is
            // friend, enemy or favorite, and none is switched on for any other type.
            _enemyToggle.As<ToggleWidget>().SetOn(CurrentBookmark.BookmarkType ==
                                                  WorldMapBookmarkType.BOOKMARK_ENEMY);
            _friendToggle.As<ToggleWidget>().SetOn(CurrentBookmark.BookmarkType ==
                                                   WorldMapBookmarkType.BOOKMARK_FRIEND);
            _favoriteToggle.As<ToggleWidget>().SetOn(CurrentBookmark.BookmarkType ==
                                                     WorldMapBookmarkType.BOOKMARK_FAVORITE);
        }

        private void BookmarkNameChanged(string newName)
        {
            CurrentBookmark.BookmarkName = newName;
        }

        /// <summary>
        /// Each toggle handler ignores the off state, so a toggle being switched off never changes
        /// the type. Only the toggle being switched on sets the type and repaints the backgrounds.
        /// </summary>
        private void FriendToggleStateChanged(bool state)
        {
            if (state)
            {
                CurrentBookmark.BookmarkType = WorldMapBookmarkType.BOOKMARK_FRIEND;
                SetBackgroundColors(CurrentBookmark.BookmarkType);
            }
        }

        private void EnemyToggleStateChanged(bool state)
        {
            if (state)
            {
                CurrentBookmark.BookmarkType = WorldMapBookmarkType.BOOKMARK_ENEMY;
                SetBackgroundColors(CurrentBookmark.BookmarkType);
            }
        }

        private void FavoriteToggleStateChanged(bool state)
        {
            if (state)
            {
                CurrentBookmark.BookmarkType = WorldMapBookmarkType.BOOKMARK_FAVORITE;
                SetBackgroundColors(CurrentBookmark.BookmarkType);
            }
        }

        /// <summary>
        /// Highlights the background of the one toggle that matches the given type and clears the
        /// other two. For a type outside these three, all three are cleared.
        /// </summary>
        private void SetBackgroundColors(WorldMapBookmarkType worldmapBookmarkType)
        {
            _friendToggle.As<ToggleWidget>().SetBackgroundColor(worldmapBookmarkType ==
                                                                WorldMapBookmarkType.BOOKMARK_FRIEND);
            _enemyToggle.As<ToggleWidget>().SetBackgroundColor(worldmapBookmarkType ==
                                                               WorldMapBookmarkType.BOOKMARK_ENEMY);
            _favoriteToggle.As<ToggleWidget>().SetBackgroundColor(worldmapBookmarkType ==
                                                                  WorldMapBookmarkType.BOOKMARK_FAVORITE);
        }
    }
}
