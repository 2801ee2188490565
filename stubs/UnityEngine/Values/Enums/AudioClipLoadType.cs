// Engine stand-in: UnityEngine.AudioClipLoadType (written from the project's callers).
namespace UnityEngine
{
	public enum AudioClipLoadType
	{
		DecompressOnLoad = 0,
		CompressedInMemory = 1,
		Streaming = 2,
	}
}
