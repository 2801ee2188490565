/*
 * Describes one bookmark entry: the bookmark, a callback taking the bookmark and its new selected
 * state, and whether it starts selected. The three Set overloads are chosen by argument type and
 * each returns this so they chain. The base screen sets only the bookmark, which leaves OnSelect
 * null and IsSelected false.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class WorldMapBookmarkEntryModel : WidgetParameters
    {
        public WorldMapBookmark Bookmark { get; private set; }

        public Action<WorldMapBookmark, bool> OnSelect { get; private set; }
        public bool IsSelected { get; private set; }

        public WorldMapBookmarkEntryModel Set(WorldMapBookmark bookmark)
        {
            Bookmark = bookmark;
            return this;
        }

        public WorldMapBookmarkEntryModel Set(Action<WorldMapBookmark, bool> onSelect)
        {
            OnSelect = onSelect;
            return this;
        }

        public WorldMapBookmarkEntryModel Set(bool isSelected)
        {
            IsSelected = isSelected;
            return this;
        }
    }
}
