/*
 * Draws one row in the bookmark list with delete, edit and go-to buttons. Each button handler only
 * sends an event. Edit opens a dialog with the bookmark's coordinates. Delete opens a confirm
 * dialog whose text is filled with the bookmark's name. Go-to asks the world map system for the
 * tile index of the bookmark's position and requests a jump there. Confirming a delete sends a
 * delete event with this bookmark's id, while cancelling only writes a log line.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public sealed class WorldMapBookmarkEntry : BookmarkEntryBase
    {
        [SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent _deleteButton;
        [SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent _editButton;
        [SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent _goToButton;

        [SerializeField] private AssetReference EditBookmarkDialog;
        [SerializeField] private AssetReference DeleteBookmarkDialog;

        [SerializeField] private LocalizationKey _deleteBookmarkLocId;

        protected override IPromise InitializeData()
        {
            // Actions are assigned before the buttons are spawned so that each spawned widget
            // receives a parameters object that already has its handler.
            _deleteButton.Parameters.Action = DeleteButtonPressed;
            _editButton.Parameters.Action = EditButtonPressed;
            _goToButton.Parameters.Action = GoToButtonPressed;

            // Promise.Sequence spawns delete, edit and go-to one after another, each lambda
            // running once the previous promise resolves. The whole chain runs in parallel with
            // the base initialisation.
            return Promise.All(base.InitializeData(),
                Promise.Sequence(() => SpawnContentInLayout(_deleteButton, _deleteButton.Parameters),
                    () => SpawnContentInLayout(_editButton, _editButton.Parameters),
                    () => SpawnContentInLayout(_goToButton, _goToButton.Parameters)));
        }

        private void EditButtonPressed()
        {
            // The stored map position is cast to WorldMapCoordinates because that type is what
            // both the dialog parameters and the tile lookup take.
            EventsManager.SendEvent(new OpenDialog().Set(EditBookmarkDialog.AssetName,
                new BookmarkDialogParameters((WorldMapCoordinates) Model.Bookmark.WorldMapPosition)));
        }

        private void DeleteButtonPressed()
        {
            // The localized delete text is formatted with the bookmark name. The two callbacks
            // decide whether the delete event is sent at all.
            EventsManager.SendEvent(new OpenDialog().Set(DeleteBookmarkDialog.AssetName,
                new DialogParameters(_deleteBookmarkLocId.Text(Model.Bookmark.Name), OnDeleteConfirm, OnDeleteCancel)));
        }

        private void GoToButtonPressed()
        {
            EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToWorldMapPosition,
                Systems.Get<WorldMapSystem>().GetTileIndex((WorldMapCoordinates) Model.Bookmark.WorldMapPosition)));
        }

        private void OnDeleteConfirm()
        {
            // The delete event takes a list of ids, so this single bookmark is wrapped in a
            // one-item list.
            EventsManager.SendEvent(new DeleteWorldMapBookmarkEvent().Set(new List<long>() {Model.Bookmark.Id}));
        }

        private void OnDeleteCancel()
        {
            Debug.Log($"Delete bookmark cancelled.");
        }
    }
}
