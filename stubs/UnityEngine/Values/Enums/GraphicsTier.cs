// Engine stand-in: UnityEngine.Rendering.GraphicsTier (written from the project's callers).
namespace UnityEngine.Rendering
{
	public enum GraphicsTier
	{
		Tier1 = 0,
		Tier2 = 1,
		Tier3 = 2,
	}
}
