/*
 * Parameters for one mail attachment entry, which holds a world-map position or a bookmark,
 * whether to draw a background, and optional delete and go-to callbacks. Each Set overload fills
 * one of the two targets and the background flag, leaves the other target untouched, and returns
 * the same instance so SetActions can be chained.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Parameters
{
    public class MailAttachmentEntryParameters : WidgetParameters
    {
        public MailAttachmentEntryParameters()
        {
        }
        
        public WorldMapPosition Coordinates { get; private set; }
        public WorldMapBookmark Bookmark { get; private set; }
        public Action<MailAttachmentEntryParameters> Delete { get; private set; }
        public Action<WorldMapPosition> GoToCoordinates { get; private set; }
        
        /// <summary>
        /// Both callbacks default to null, so calling this with no arguments clears any actions set
        /// before.
        /// </summary>
        public MailAttachmentEntryParameters SetActions(Action<MailAttachmentEntryParameters> delete = null, Action<WorldMapPosition> goToCoordinates = null)
        {
            Delete = delete;
            GoToCoordinates = goToCoordinates;
            return this;
        }
        
        public MailAttachmentEntryParameters Set(WorldMapPosition coordinates, bool showBack = true)
        {
            Coordinates = coordinates;
            ShowBackground = showBack;
            return this;
        }
        
        public MailAttachmentEntryParameters Set(WorldMapBookmark bookmark, bool showBack = true)
        {
            Bookmark = bookmark;
            ShowBackground = showBack;
            return this;
        }
        
        /// <summary>
        /// Defaults to true; either Set overload overwrites it with its showBack argument, which
        /// also defaults to true.
        /// </summary>
        public bool ShowBackground = true;
    }
}
