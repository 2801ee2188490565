// Engine stand-in: UnityEngine.KeyCode (written from the project's callers).
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
	}
}
