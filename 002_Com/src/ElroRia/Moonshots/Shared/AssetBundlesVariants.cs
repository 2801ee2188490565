/*
 * Keeps an editable list of active bundle variant names and hands AssetBundlesSystem a lowercased
 * array that it copies into AssetBundleManager.ActiveVariants.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class AssetBundlesVariants : ScriptableObject
    {
        [SerializeField] protected List<string> ActiveVariantsList = new List<string>();

        public void AddNewActiveVariant(string variant)
        {
            // The duplicate check is case-sensitive, so "HD" and "hd" are both kept and both
            // become "hd" in GetActiveVariantArray.
            if (!ActiveVariantsList.Contains(variant))
            {
                ActiveVariantsList.Add(variant);
            }
        }

        public string[] GetActiveVariantArray()
        {
            // Lowercases each name, so names may be stored in any case.
            return ActiveVariantsList.ConvertAll(result => result.ToLower()).ToArray();
        }

        /// <summary>
        /// Replaces every entry equal to oldVariant. If none matches, newVariant is appended unless
        /// it is already there.
        /// </summary>
        public void ReplaceActiveVariant(string oldVariant, string newVariant)
        {
            bool replaced = false;
            for (int i = 0; i < ActiveVariantsList.Count; i++)
            {
                if (ActiveVariantsList[i] == oldVariant)
                {
                    ActiveVariantsList[i] = newVariant;
                    replaced = true;
                }
            }

            if (!replaced)
            {
                AddNewActiveVariant(newVariant);
            }
        }
    }
}
