using System;
using ElroRia.Millenium.Balancing.Metadata;

namespace ElroRia.Millenium.WorldMap.Metadata
{
   /// <summary>
   /// server class - do not reference unity API !
   /// </summary>
   [Serializable]
   public sealed class WorldMapObjectLevelWod : ItemWod
   {
      /// <summary>
      /// Level of the world map object
      /// </summary>
      public long Level;
      
      /// <summary>
      /// The id of the overworld object this level belongs to
      /// </summary>
      public long WorldMapObjectId;
   }
}
