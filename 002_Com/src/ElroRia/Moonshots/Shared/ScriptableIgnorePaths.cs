/*
 * ScriptableObject holding a description and a list of paths to ignore. Its editor loader returns
 * null for any name.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class ScriptableIgnorePaths : ScriptableObject
    {
        /// <summary>
        /// Matches the serialized field's name, so it must change if _description is renamed.
        /// </summary>
        public const string DESCRIPTION_PROPERTY = "_description";

        [SerializeField]
        private string _description;

        [SerializeField]
        private string[] _pathsToIgnore = new string[0];

        /// <summary>
        /// Returns the stored array itself, so callers can change its entries.
        /// </summary>
        public string[] PathsToIgnore => _pathsToIgnore;

        public static ScriptableIgnorePaths LoadScriptableObjectInEditor(string expectedFileName)
        {
            return null;
        }
    }
}
