/*
 * Finds Ids shared by more than one item across the JSON-serialized list fields of the game
 * config, which it reads through reflection. Each list element that implements IItemWod is
 * recorded in one dictionary keyed by Id, so duplicates are caught both within a list and between
 * lists. The first item seen with an Id is kept, and every later item with that Id is reported
 * against it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ElroRia.Millenium.Balancing;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;

namespace PELSALIA.Millennium
{
    public class TestWodIdsShouldBeUnique : IBalancingTest
    {
        /// <summary>
        /// These are field names skipped by the check; each field name is lowercased before the
        /// lookup, so a field called StatModifiers is still excluded.
        /// </summary>
        private readonly string[] _blackList = { "statmodifiers", "historicalstats", "herostats" };
        /// <summary>
        /// Records where an Id was first seen, so that a later duplicate message can name both
        /// items and both fields.
        /// </summary>
        private struct DuplicatedInfoContainer
        {
            public readonly FieldInfo       FieldInfo;
            public readonly IItemWod ItemWod;

            public DuplicatedInfoContainer(FieldInfo fieldInfo, IItemWod itemWod)
            {
                FieldInfo = fieldInfo;
                ItemWod  = itemWod;
            }
        }

        public IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider)
        {
            var testResults = new List<string>(0);
            var gameConfig = dataProvider.GameConfig;

            var gameConfigType = typeof(GameConfig);
            // GetFields with no binding flags returns only public fields, so non-public fields are
            // never checked.
            var fields = gameConfigType.GetFields();
            var dictionary = new Dictionary<int, DuplicatedInfoContainer>();

            foreach (var fieldInfo in fields)
            {
                // Black list
                if (_blackList.Contains(fieldInfo.Name.ToLowerInvariant()))
                {
                    continue;
                }

                // Only test fields marked as JsonProperty
                var isJsonProperty =
                    System.Attribute.IsDefined(fieldInfo, typeof(JsonPropertyAttribute), inherit: false);
                if (!isJsonProperty)
                {
                    continue;
                }

                var value = fieldInfo.GetValue(gameConfig);

                // Skip non iterable
                if (!(value is IList iterable))
                {
                    continue;
                }

                // Traverse list
                for (var i = 0; i < iterable.Count; i++)
                {
                    // Scanning of a list stops at its first element that is not IItemWod, so the
                    // elements after it are not checked.
                    if (!(iterable[i] is IItemWod itemWod))
                    {
                        break;
                    }

                    if (dictionary.TryGetValue(itemWod.Id, out var item))
                    {
                        // For example, if Id 5 appears first in field A and then in field B, the
                        // message names the item in B as duplicated with the item in A.
                        testResults.Add(string.Format("{0} in {1} is duplicated with {2} in {3}", itemWod.DebugName,
                            fieldInfo.Name, item.ItemWod.DebugName,
                            item.FieldInfo.Name));
                    }
                    else
                    {
                        dictionary.Add(itemWod.Id, new DuplicatedInfoContainer(fieldInfo, itemWod));
                    }
                }
            }

            return testResults;
        }
    }
}
