/*
 * Asset holding a list of player ids and passwords, stored as JSON in SavedCredentials.dat one
 * level above the data folder. Load replaces the list from the file and Save writes it back.
 * AddNewPlayer appends an entry and raises OnChanged.
 */
namespace PELSALIA.Millennium {
using ElroRia.Moonshots.Shared;

using UnityEngine;

using Debug = UnityEngine.Debug;
using File = System.IO.File;
using Exception = System.Exception;
using GC = System.GC;

public class SavedCredentials : ScriptableObject
{
    [System.Serializable]
    public class Credential
    {
        public long PlayerId;

        public string PlayerPassword;
    }

    public System.Action OnChanged;

    [System.NonSerialized]
    public System.Collections.Generic.List<Credential> SavedPlayerIds = new System.Collections.Generic.List<Credential>();

    private string Path => $"{Application.dataPath}/../SavedCredentials.dat";

    
    public void AddNewPlayer(Credential id)
    {
        this.SavedPlayerIds.Add(id);
        if(this.OnChanged != null) this.OnChanged();
    }

    public void Load()
    {
        try
        {
            this.SavedPlayerIds = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<Credential>>(File.ReadAllText(this.Path));
        }
        catch (Exception e)
        {
            // A missing or unreadable file only logs a warning, and the list keeps its previous
            // contents.
            Debug.LogWarning(e);
        }
    }

    public void Save()
    {
        var s = Newtonsoft.Json.JsonConvert.SerializeObject(this.SavedPlayerIds);
        Debug.Log($"Saving {this.Path}");
        File.WriteAllText(this.Path, s);
    }
}
}
