/*
 * Stores integer tile X and Y as a ScriptableObject asset, so several fields can point to one
 * shared position. ToTilePosition copies both values into a new protobuf TilePosition.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/SerializableObjects/TilePosition")]
    public class SerializableTilePosition : ScriptableObject
    {
        public int X;
        public int Y;

        public TilePosition ToTilePosition()
        {
            return new TilePosition
            {
                X = X,
                Y = Y
            };
        }
    }
}
