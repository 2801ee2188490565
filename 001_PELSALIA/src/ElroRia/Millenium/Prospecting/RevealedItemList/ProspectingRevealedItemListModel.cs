/*
 * Parameter object for the revealed-item list, carrying a RectTransform for sliding.
 */
using ElroRia.Millenium.Hud;
using ElroRia.Millenium.Hud.Events;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Prospecting.RevealedItemList
{
    public class ProspectingRevealedItemListModel : WidgetParameters
    {
        public RectTransform SlideTransform;
    }
}
