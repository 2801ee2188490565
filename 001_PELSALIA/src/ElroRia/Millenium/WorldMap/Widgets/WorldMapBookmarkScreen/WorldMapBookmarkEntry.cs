/*
 * Each row of the bookmark list shows one bookmark's type icon, name and coordinates, plus delete,
 * edit and go-to buttons. InitializeData copies model values into the slot parameters, binds the
 * button actions and spawns all six slots together. OnDataChanged later updates those spawned
 * widgets in place. Edit opens a dialog with the coordinates. Delete opens a confirmation dialog
 * whose confirm sends a delete event carrying the bookmark id. Go-to runs the model's callback and
 * then sends a map position change.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.WorldMap.Bookmarks;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Widgets.WorldMapBookmarkScreen {
    using Moonshots.Shared;
    using WidgetSolution.src.Module.MVCWidget.Impl.Core;
    using ElroRia.Millenium.Framework.UI.Widgets.Dialogs;
    using ElroRia.Millenium.Scripts.WorldMap.Events;
    using ElroRia.Millenium.WorldMap.Widgets.BookmarkDialogs;
    using ElroRia.Millenium.WorldMap.Events;
    using WidgetSolution.src.Module.Architecture.MVC.Impl.Core.Model;

    public class WorldMapBookmarkEntry : ListEntry<WorldMapBookmarkEntryModel>
    {
        [SlotConstrain(typeof(ImageWidget))]
        [SerializeField] private ImageSlotContent _typeIcon = null;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _bookmarkName = null;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _coordinateLabel = null;

        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField]
        private DefaultButtonSlotContent _deleteButton = null;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent _editButton = null;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent _goToButton = null;

        /// <summary>
        /// The asset names of these references are sent in OpenDialog events to name which dialog
        /// to open.
        /// </summary>
        [SerializeField] protected AssetReference EditBookmarkDialog = null;
        [SerializeField] protected AssetReference DeleteBookmarkDialog = null;

        [SerializeField] private LocalizationKey _deleteBookmarkLocId;

        protected override IPromise InitializeData()
        {
            _bookmarkName.Parameters.Text = Model.BookmarkName;
            _coordinateLabel.Parameters.Text = Model.BookmarkCoordinates.DisplayString;
            _deleteButton.Parameters.Action = DeleteButtonPressed;
            _editButton.Parameters.Action = EditButtonPressed;
            _goToButton.Parameters.Action = GoToButtonPressed;
            // The sprite id is the enum name in lower case, so BOOKMARK_FAVORITE becomes
            // "bookmark_favorite". OnDataChanged derives it the same way, so the two must change
            // together.
            _typeIcon.Parameters.SpriteId = Model.BookmarkType.ToString().ToLower();
            // Resolves once base initialization and all six slot spawns have finished; the spawns
            // are not ordered with respect to each other.
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(_typeIcon, _typeIcon.Parameters),
                SpawnContentInLayout(_bookmarkName, _bookmarkName.Parameters),
                SpawnContentInLayout(_coordinateLabel, _coordinateLabel.Parameters),
                SpawnContentInLayout(_deleteButton, _deleteButton.Parameters),
                SpawnContentInLayout(_editButton, _editButton.Parameters),
                SpawnContentInLayout(_goToButton, _goToButton.Parameters)
            );
        }
        
        private void EditButtonPressed()
        {
            // Passes only the coordinates to the edit dialog, not the id or the name.
            EventsManager.SendEvent(new OpenDialog().Set(EditBookmarkDialog.AssetName, new BookmarkDialogParameters(Model.BookmarkCoordinates)));
        }

        private void DeleteButtonPressed()
        {
            // The dialog text comes from the localization key, formatted with the bookmark name.
            // Only the confirm callback changes anything.
            EventsManager.SendEvent(new OpenDialog().Set(DeleteBookmarkDialog.AssetName, new DialogParameters(_deleteBookmarkLocId.Text(Model.BookmarkName), OnDeleteConfirm, OnDeleteCancel)));
        }

        private void GoToButtonPressed()
        {
            // The callback runs before the position event. The screen sets it to close the active
            // screen.
            Model.GoToButtonCallback();
            EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(Model.BookmarkCoordinates));
        }

        private void OnDeleteConfirm()
        {
            // The delete event takes a list of ids, so one id is wrapped in a single-item list.
            EventsManager.SendEvent(new DeleteWorldMapBookmarkEvent().Set(new List<long> { Model.BookmarkId }));
        }

        private void OnDeleteCancel()
        {
            Debug.Log("Delete bookmark cancelled.");
        }

        /// <summary>
        /// Updates the already spawned icon and labels directly instead of spawning again. Button
        /// actions are not rebound, but the handlers read Model when pressed, so they see the
        /// current values.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            _typeIcon.As<ImageWidget>().SetSprite(Model.BookmarkType.ToString().ToLower());
            _bookmarkName.As<LabelWidget>().SetText(Model.BookmarkName);
            _coordinateLabel.As<LabelWidget>().SetText(Model.BookmarkCoordinates.DisplayString);
            return base.OnDataChanged();
        }
    }
    /// <summary>
    /// Parameters for one row. The constructor fills every property with a placeholder, so a row
    /// never reads a null name or coordinates and never invokes a null go-to callback.
    /// </summary>
    public class WorldMapBookmarkEntryModel : WidgetParameters
    {
        public string BookmarkName { get; set; }
        public WorldMapBookmarkType BookmarkType { get; set; }
        public WorldMapCoordinates BookmarkCoordinates { get; set; }
        public long BookmarkId { get; set; }
        public System.Action GoToButtonCallback { get; set; }

        public WorldMapBookmarkEntryModel()
        {
            BookmarkName = "Foo";
            BookmarkType = WorldMapBookmarkType.BOOKMARK_FAVORITE;
            BookmarkCoordinates = new WorldMapCoordinates(0, 0, 0);
            BookmarkId = 0;
            GoToButtonCallback = () => { return; };
        }
    }
}
