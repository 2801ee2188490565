/*
 * Carries the callback that receives the bookmarks chosen on the mail bookmark screen. Set stores
 * it and returns the same instance so calls can be chained.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace PELSALIA.Millennium
{
    public sealed class MailBookmarkScreenParameters : ScreenParameters
    {
        public Action<List<WorldMapBookmark>> OnAttach { get; private set; }

        public MailBookmarkScreenParameters Set(Action<List<WorldMapBookmark>> attach)
        {
            OnAttach = attach;
            return this;
        }
    }
}
