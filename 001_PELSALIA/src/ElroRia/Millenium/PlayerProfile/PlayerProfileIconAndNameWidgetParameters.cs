/*
 * Holds the portrait, alliance and name values for a profile icon-and-name widget, plus a flag
 * allowing profile changes.
 */
using System;
using PELSALIA.Millennium;
using ElroRia;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Millenium.PlayerName.Events;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.PlayerProfile
{
    [Serializable]
    public class PlayerProfileIconAndNameWidgetParameters : WidgetParameters
    {
        public string PlayerVisualSpriteId;
        public string AllianceSpriteId;
        public long AllianceId;
        public string PlayerNameText;
        public string AllianceNameText;
        public bool AllowChangeProfile;

        /// <summary>
        /// Copies all six fields from another instance and returns this, so a fresh instance can be
        /// filled and passed on in one expression. A null copy throws.
        /// </summary>
        public PlayerProfileIconAndNameWidgetParameters Set(PlayerProfileIconAndNameWidgetParameters copy)
        {
            PlayerVisualSpriteId      = copy.PlayerVisualSpriteId;
            AllianceSpriteId          = copy.AllianceSpriteId;
            AllianceId                = copy.AllianceId;
            PlayerNameText            = copy.PlayerNameText;
            AllianceNameText          = copy.AllianceNameText;
            AllowChangeProfile        = copy.AllowChangeProfile;
            
            return this;
        }
    }
}
