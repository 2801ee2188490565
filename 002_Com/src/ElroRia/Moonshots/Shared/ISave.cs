/*
 * Key-value save store with typed Save, Load by ref, Remove, Clear and key listing. LoadData and
 * SaveToPersistentLocation move the data in and out of persistent storage.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface ISave
    {
        bool LoadData();

        void Save<T>(string objectId, T data);

        bool Load<T>(string objectId, ref T outObject);

        bool Remove(string objectId);

        void Clear();

        void SaveToPersistentLocation();
        
        string[] GetAllSavedKeys();
    }
}
