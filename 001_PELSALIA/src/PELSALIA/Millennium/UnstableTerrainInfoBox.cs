/*
 * Fills the two title and text rows of the unstable terrain info box: a tile description chosen by
 * the tile's type, and a dwell time taken from the teleport manager.
 */
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    ///     Specialization of FreeTileInfoBox which displays an extra Unstable Terrain-specific entry in its body.
    /// </summary>
    public class UnstableTerrainInfoBox : FreeTileInfoBox
    {
        [SerializeField] protected LocalizationKey DwellKey;
        [SerializeField] protected LocalizationKey DwellFormat;

        protected void UpdateTextParameters()
        {
            UpdateText(Titles[0], new LabelParameters { LocId = Prefabs.InfoKey });
            // The affix format receives the tile type as an integer, and the resulting key is then
            // localized.
            UpdateText(Texts[0], new LabelParameters { Text = LocalizationSystem.Text(Prefabs.TileInfoAffix.Format((int)Model.WorldMapObjectType)) });

            UpdateText(Titles[1], new LabelParameters { LocId = DwellKey });

            // The time is shown as a number through the DwellFormat text. Titles and Texts need at
            // least two entries each.
            var timerInit = Systems.Get<WorldMapSystem>().TeleportManager.RandomTeleportTimeInit;
            UpdateText(Texts[1], new LabelParameters { Text =
                Systems.Get<MillenniumLocalizationSystem>().FormattedNumber(timerInit, LocalizationSystem.Text(DwellFormat)) });
        }
    }
}
