/*
 * Enumerates seven haptic feedback kinds with explicit integer values 0 through 6.
 */
namespace ElroRia.Moonshots.Shared
{
	public enum HapticFeedbackType
	{
	    SelectionChange = 0,
	    ImpactLight = 1,
	    ImpactMedium = 2,
	    ImpactHeavy = 3,
	    Success = 4,
	    Warning = 5,
	    Failure = 6,
	}
}
