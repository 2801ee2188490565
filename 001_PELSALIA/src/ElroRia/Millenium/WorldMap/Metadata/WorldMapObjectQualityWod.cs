using System;
using ElroRia.Millenium.Balancing.Metadata;

namespace ElroRia.Millenium.WorldMap.Metadata
{
   /// <summary>
   /// server class - do not reference unity API !
   /// </summary>
   [Serializable]
   public sealed class WorldMapObjectQualityWod : ItemWod
   {
      /// <summary>
      /// Quality of the world map object
      /// </summary>
      public long Quality;
      
      /// <summary>
      /// The id of the world map object this quality belongs to
      /// </summary>
      public long WorldMapObjectId;
   }
}
