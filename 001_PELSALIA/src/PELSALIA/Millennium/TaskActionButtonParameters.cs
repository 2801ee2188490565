/*
 * Serializable pair and dictionary asset types that map each task action type to its default
 * button parameters.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class TaskActionButtonParametersKeyValuePair : SerializedKeyValuePair<TaskActionType ,
        DefaultButtonParameters>
    { }
    
    [System.Serializable]
    public class TaskActionButtonParameters : SerializedDictionaryScriptableObject<
    TaskActionButtonParametersKeyValuePair , TaskActionType , DefaultButtonParameters>
    { }
}
