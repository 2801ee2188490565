// Engine stand-in: UnityEngine.ISerializationCallbackReceiver (written from the project's callers).
namespace UnityEngine
{
	// Called by the loader before an object's fields are saved and after they are loaded.
	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}
}
