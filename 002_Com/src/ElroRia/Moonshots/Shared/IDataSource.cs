/*
 * Table-like data source addressed by row and column strings. Refresh returns a promise, and
 * Get<T> fills its ref argument and returns a bool.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IDataSource
    {
        IPromise Refresh();

        int GetInt(string row, string column);
        float GetFloat(string row, string column);
        string GetString(string row, string column);
        bool GetBool(string row, string column);

        bool Get<T>(string ID, ref T data);

        string[] GetRows();
        string[] GetColumns();
    }
}
