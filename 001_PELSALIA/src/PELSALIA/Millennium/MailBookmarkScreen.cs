/*
 * Lets the player pick bookmarks to attach to mail. It reuses the shared bookmark list screen,
 * adds an attach button, and gives every entry a selection callback plus a selected flag. Chosen
 * bookmarks are gathered in one list, which is passed to the OnAttach callback from the screen
 * parameters before the screen closes. Because entry models are built from the current list,
 * rebuilding the list after a filter change keeps earlier picks.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public sealed class MailBookmarkScreen : WorldMapBookmarkScreenBase<MailBookmarkScreenParameters>
    {
        [SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent Attach;

        /// <summary>
        /// Holds the bookmarks ticked so far. The select handler keeps each bookmark at most once,
        /// and Close and Dispose empty it.
        /// </summary>
        private List<WorldMapBookmark> _selectedBookmarks;

        protected override IPromise InitializeData()
        {
            _selectedBookmarks = new List<WorldMapBookmark>();

            Attach.Parameters.Action = OnAttachBookmarks;

            // The attach button spawns alongside the base setup (header, filters, list) instead of
            // after it.
            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(Attach, Attach.Parameters));
        }

        private void OnAttachBookmarks()
        {
            // The callback gets this live list, and Close clears it right afterwards, so anything
            // kept beyond the call sees an empty list.
            Model.OnAttach(_selectedBookmarks);
            Close();
        }

        protected override WorldMapBookmarkEntryModel CreateParam(WorldMapBookmark bookmark)
        {
            // The selected flag comes from the current picks. For example, a bookmark ticked
            // before the filters changed is shown ticked again when the list is rebuilt.
            return base.CreateParam(bookmark)
                .Set(OnSelectBookmarkStateChanged)
                .Set(_selectedBookmarks.Contains(bookmark));
        }

        private void OnSelectBookmarkStateChanged(WorldMapBookmark worldMapBookmark, bool state)
        {
            if (state)
            {
                // The Contains check stops a repeated true state from adding the bookmark twice.
                if (!_selectedBookmarks.Contains(worldMapBookmark))
                {
                    _selectedBookmarks.Add(worldMapBookmark);
                }
            }
            else
            {
                // Remove does nothing if the bookmark was never selected.
                _selectedBookmarks.Remove(worldMapBookmark);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            _selectedBookmarks.Clear();
        }

        public override void Close()
        {
            base.Close();
            _selectedBookmarks.Clear();
        }
    }
}
