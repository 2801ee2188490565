/*
 * Abstract ScriptableObject base so an IDataSource can be assigned as an asset in the inspector.
 * Subclasses supply refresh and lookups by row and column strings.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public abstract class DataSourceScriptable : ScriptableObject, IDataSource
    {
        public abstract IPromise Refresh();

        public abstract int     GetInt(string row, string column);

        public abstract float   GetFloat(string row, string column);

        public abstract string  GetString(string row, string column);

        public abstract bool    GetBool(string row, string column);

        public abstract bool    Get<T>(string ID, ref T data);

        public abstract string[] GetRows();

        public abstract string[] GetColumns();
    }
}
