/*
 * Queries a whole region from the server and renders it as a debug image. The constructor fills
 * the request with the full tile rectangle. It also builds a lookup from world map object ids to
 * colors by matching each configured color entry's name, ignoring case, against the metadata
 * object names. When the response arrives, ProcessResponse writes the response as JSON text and
 * paints a black texture. It then draws the region's design layer tiles and every returned object
 * whose id has a color. Finally it encodes the texture to PNG and writes it one level above the
 * data folder.
 */
namespace ElroRia.Millenium.Network.Commands 
{
    using Com.Elroria.Millennium.Protobuf.Worldmap;

    using ElroRia.Millenium.WorldMap;
    using ElroRia.Millenium.WorldMap.Data;
    using ElroRia.Moonshots.CoreNetwork;

    using UnityEngine;

    using System;
    using System.Collections.Generic;
    using PELSALIA.Millennium;
    using ElroRia.Millenium.Balancing;
    using ElroRia.Millenium.Balancing.Metadata;
    using Com.Elroria.Millennium.Protobuf;
    using Debug = UnityEngine.Debug;
    using File = System.IO.File;

    public class DebugRegionCommand : ClientServerCommand<RegionSegmentQueryRequest, RegionSegmentQueryResponse>
    {
        /// <summary>
        /// Size in tiles of the rendered square. It is also the row stride used to split a design
        /// layer index into a row and a column.
        /// </summary>
        private const int MAP_HEIGHT = 768;
        
        private const int MAP_WIDTH = 768;

        private const string NAME_WORLD_MAP_OBJECT_COLOR_CONFIG_JSON = "WorldMapObjectColorConfig.json";

        private RegionData _regionData;

        private WorldMapObjectColorConfig _colorConfig;

        private Dictionary<long, Color> _wodIdToColorMap;

        public DebugRegionCommand(int regionId, RegionData regionData, WorldMapObjectColorConfig colorConfig, WorldmapObjectsMetaData worldmapObjectsMetaData)
            : base((int)GameCommands.DebugRegion)
        {
            this.Request.RegionId = regionId;
            this.Request.TilePositionTopLeft = new TilePosition() { X = 0, Y = 0 };
            this.Request.TilePositionBottomRight = new TilePosition() { X = MAP_HEIGHT, Y = MAP_WIDTH };
            this._regionData = regionData;
            this._colorConfig = colorConfig;
            // Keyed by object id. Entries with a null or empty name, or whose name matches no
            // metadata object, are skipped with a warning. Add throws if two color entries resolve
            // to the same id.
            this._wodIdToColorMap = new Dictionary<long, Color>(colorConfig.WorldMapObjectColors.Length);

            foreach (var worldMapObjectColor in colorConfig.WorldMapObjectColors)
            {
                if (worldMapObjectColor.NameId == null)
                {
                    Debug.LogWarningFormat("WorldMapObjectColor '{0}' NameId is null! Check if the variable name in WorldMapObjectColor matches the Property string in '{1}'", worldMapObjectColor, NAME_WORLD_MAP_OBJECT_COLOR_CONFIG_JSON);
                    continue;
                }
                if (worldMapObjectColor.NameId.Equals(string.Empty))
                {
                    Debug.LogWarningFormat("WorldMapObjectColor '{0}' NameId is empty! Check '{1}'", worldMapObjectColor, NAME_WORLD_MAP_OBJECT_COLOR_CONFIG_JSON);
                    continue;
                }

                // Finds the first metadata object whose Name equals the color entry's NameId,
                // ignoring case, and gives null when none match.
                var itemWod = Array.Find(worldmapObjectsMetaData.WorldMapObjects, currentItemWod => string.Equals(currentItemWod.Name, worldMapObjectColor.NameId, StringComparison.OrdinalIgnoreCase));
                
                if(itemWod == null)
                {
                    Debug.LogWarningFormat("No WodId is configured for WorldMapObjectColor.WodName: {0}! Check '{1}'", worldMapObjectColor.NameId, worldmapObjectsMetaData.name);
                    continue;
                }
                
                this._wodIdToColorMap.Add(itemWod.Id, worldMapObjectColor.Color);
            }
        }

        public override void ProcessResponse(RegionSegmentQueryResponse response)
        {
            var serialData = Newtonsoft.Json.JsonConvert.SerializeObject(response);

            // Pads the region id to three digits, so region 7 is written to DebugRegion007.txt
            // inside the data folder.
            var filePath = $"{Application.dataPath}/{$"DebugRegion{this.Request.RegionId:000}"}.txt";
            File.WriteAllText(filePath, serialData);


            var texture = new Texture2D(MAP_WIDTH, MAP_HEIGHT);

            // Fill with black
            for (int i = 0; i < texture.height; ++i)
            {
                for (int j = 0; j < texture.width; j++)
                {
                    texture.SetPixel(j, i, Color.black);
                }
            }
            
            for (int i = 0; i < this._regionData.DesignLayer.Length; i++)
            {
                var tileData = this._regionData.DesignLayer[i];
                var serverLocationId = tileData.Index;
                var colorId = tileData.TileId;

                // The index is row-major with 768 tiles per row, so index 1539 gives row x = 2 and
                // column y = 3.
                var x = serverLocationId / MAP_WIDTH;
                var y = serverLocationId % MAP_WIDTH;

                // Texture rows count up from the bottom, so tile row 0 is drawn on pixel row 767.
                // The tile id picks the color from the config.
                texture.SetPixel(y, MAP_HEIGHT - x - 1, this._colorConfig.ColorFromId(colorId));
            }
            
            for (int i = 0; i < response.WorldMapObject.Count; ++i)
            {
                var wod = response.WorldMapObject[i];
                // An object whose id has no color entry is skipped and not drawn.
                if (!this._wodIdToColorMap.TryGetValue(wod.WodId, out Color color))
                {
                    Debug.LogWarningFormat("No Color is configured for WodId: {0}! Check: '{1}'", wod.WodId, NAME_WORLD_MAP_OBJECT_COLOR_CONFIG_JSON);
                    continue;
                }
                
                var x = wod.Position.TilePosition.X;
                var y = wod.Position.TilePosition.Y;
                
                // Tile X is used directly as the column, and Y is flipped the same way as the
                // design layer rows.
                texture.SetPixel(x, MAP_HEIGHT - y - 1, color);
            }

            EncodePngAndSave(texture, $"DebugRegion{this.Request.RegionId:000}");
        }

        private static void EncodePngAndSave(Texture2D texture, string fileName)
        {
            // The PNG bytes are taken before the texture is destroyed, because they are all that
            // is needed afterwards. The file goes one level above the data folder.
            var pngVersion = texture.EncodeToPNG();
            var filePath = $"{Application.dataPath}/../{fileName}.png";
            UnityEngine.Object.DestroyImmediate(texture);
            File.WriteAllBytes(filePath, pngVersion);
        }
    }
}
