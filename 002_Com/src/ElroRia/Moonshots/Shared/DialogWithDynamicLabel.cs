/*
 * Concrete dynamic-label dialog that uses DialogWithDynamicLabelParameters as its model.
 */
namespace ElroRia.Moonshots.Shared
{
	public class DialogWithDynamicLabel : DialogWithDynamicLabelBase<DialogWithDynamicLabelParameters>
	{
		
	}
}
