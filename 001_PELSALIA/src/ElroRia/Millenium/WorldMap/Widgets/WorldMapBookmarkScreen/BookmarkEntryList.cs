/*
 * Shows or hides bookmark rows by bookmark type. It keeps the last filter so it can be applied
 * again after the entry data changes, and it makes every row visible again on dispose.
 */
namespace ElroRia.Millenium.WorldMap.Widgets.WorldMapBookmarkScreen
{

    using ElroRia.Moonshots.Millenium.WorldMap.Bookmarks;
    using ElroRia.Moonshots.Shared;

    using System.Collections.Generic;

    public class BookmarkEntryList : EntryList
    {
        private List<WorldMapBookmarkType> _typesToShow;

        public void FilterEntryList(List<WorldMapBookmarkType> typesToShow)
        {
            _typesToShow = typesToShow;

            foreach (var item in Entries)
            {
                var bookmarkEntry = item as WorldMapBookmarkEntry;
                if (bookmarkEntry != null)
                {
                    // A row stays visible only if its type is in the list, so an empty list hides
                    // every bookmark row. Rows that are not WorldMapBookmarkEntry are left as they
                    // are.
                    item.gameObject.SetActive(typesToShow.Exists((type) => type == bookmarkEntry.Model.BookmarkType));
                }
            }
        }

        public override void Dispose()
        {
            _typesToShow = null;
            foreach (var item in Entries)
            {
                // Reactivates every row so that none stays hidden after the list is disposed.
                item.gameObject.SetActive(true);
            }
            base.Dispose();
        }

        protected override IPromise OnDataChanged()
        {
            return base.OnDataChanged().Then(() =>
            {
                // Null means no filter has been set yet, so the rows are left as they are.
                if (_typesToShow != null)
                {
                    FilterEntryList(_typesToShow);
                }
            });
        }
    }
}
