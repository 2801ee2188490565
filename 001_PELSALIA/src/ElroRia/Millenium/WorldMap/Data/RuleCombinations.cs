/*
 * Holds fixed tile id tables built once in the static constructor: which tile ids can border
 * which, the name of each such ordered pair, and an obstacle rule name for each tile id.
 * GetCombinationName takes the tile ids present in an area and returns the names of the pairs
 * whose two ids both occur there.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.WorldMap;
using UnityEngine;
using UnityEngine.Assertions;

namespace ElroRia.Millenium.WorldMap.Data
{
    public static class RuleCombinations
    {
        /// <summary>
        /// Keys are first ids, and each list gives the second ids that form a named pair with that
        /// key.
        /// </summary>
        public static Dictionary<int, List<int>> IdCombination;
        /// <summary>
        /// Holds one rule name for each tile id, fourteen entries in all.
        /// </summary>
        public static Dictionary<int, string> ObstacleRuleNames;
        
        private static Dictionary<TileCombination, string> _combinationToString;

        internal class TileCombination
        {
            public int TileId1;
            public int TileId2;
            
            public TileCombination(int tileId1, int tileId2)
            {
                TileId1 = tileId1;
                TileId2 = tileId2;
            }
            
            /// <summary>
            /// Equality is ordered, so (25,97) and (97,25) differ. The XOR hash puts both in the
            /// same bucket, which only costs an extra comparison on lookup.
            /// </summary>
            public class EqualityComparer: IEqualityComparer<TileCombination>
            {
                public bool Equals(TileCombination x, TileCombination y) => x.TileId1 == y.TileId1 && x.TileId2 == y.TileId2;
                public int GetHashCode(TileCombination x) => x.TileId1 ^ x.TileId2;
            }
        }

        static RuleCombinations()
        {
            var dictionary = new Dictionary<TileCombination, string>(new TileCombination.EqualityComparer())
            {
                {new TileCombination(28,25), "PurpleToRed"},
                {new TileCombination(25,97), "RedToOrange"},
                {new TileCombination(97,103), "OrangeToYellow"},            
                {new TileCombination(97,106), "OrangeToBrown"},            
                {new TileCombination(97,244), "OrangeToDOrange"},            
                {new TileCombination(97,118), "OrangeToLOrange"},            
                {new TileCombination(34,37), "GreyToAqua"},
                {new TileCombination(34,106), "GreyToBrown"},
                {new TileCombination(118,253), "LOrangeToBlue"},
                {new TileCombination(106,112), "BrownToLGreen"},
                {new TileCombination(175,172), "DBrownToDGreen"},
                {new TileCombination(175,244), "DBrownToDOrange"},
                {new TileCombination(244,247), "DOrangeToGreen"},
            };
            _combinationToString = dictionary;
            
            // Every pair listed here has a name in _combinationToString above, thirteen in all, so
            // the name lookup in GetCombinationName succeeds for each pair it finds.
            Dictionary<int, List<int>> dict = new Dictionary<int, List<int>>()
            {
                {28, new List<int>{25}} ,
                {25, new List<int>{97}} ,
                {97, new List<int>{103,106,244, 118}} ,
                {34, new List<int> {37, 106}},
                {118, new List<int> {253}} ,
                {106, new List<int> {112}} ,
                {175, new List<int> {172,244}},
                {244, new List<int> {247}} 
            };
            IdCombination = dict;
            
            Dictionary<int, string> obstacleRuleNames = new Dictionary<int, string>()
            {
                {25, "RedObstacle"},
                {28, "PurpleObstacle" },
                {97, "OrangeObstacles" },
                {103, "YellowObstacle" },
                {34, "GreyObstacle" },
                {37, "AuqaObstacle" },
                {106, "BrownObstacles"},
                {118, "LOrangeObstacle" },
                {112, "LGreenObstacle" },
                {175, "DBrownObstacle" },
                {172, "DGreenObstacle" },
                {244, "DOrangeObstacle" },
                {247, "GreenObstacles" },
                {253, "BlueObstacle" },
            };
            ObstacleRuleNames = obstacleRuleNames;
        }

        public static List<string> GetCombinationName(Dictionary<int, bool> containsColor)
        {
            List<string> combinations = new List<string>();
            string combinationName = string.Empty;

            // Only the keys are read, so a key mapped to false still counts as present.
            int[] colors = new int[containsColor.Keys.Count];
            containsColor.Keys.CopyTo(colors, 0);

            for (int i = 0; i < colors.Length; i++)
            {
               // Example: the keys {97, 106, 112} give OrangeToBrown from 97 to 106 and
               // BrownToLGreen from 106 to 112, while 97's other partners are absent. The order of
               // the results follows the dictionary's key order.
               if(IdCombination.TryGetValue(colors[i], out List<int> list))
               {
                   for (int j = 0; j < list.Count; j++)
                   {
                       if (containsColor.ContainsKey(list[j]))
                       {
                           if(_combinationToString.TryGetValue(new TileCombination(colors[i], list[j]), out combinationName))
                               combinations.Add(combinationName);
                       }
                   }
               }
            }
            // An empty dictionary, or input with no matching pairs, yields an empty list, never
            // null.
            return combinations;
        }

       
    }
}
