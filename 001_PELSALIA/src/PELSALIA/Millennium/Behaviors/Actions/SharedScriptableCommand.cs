/*
 * Behavior Designer shared variable that holds a ScriptableCommand and converts from one
 * implicitly.
 */
using BehaviorDesigner.Runtime;

namespace PELSALIA.Millennium.Behaviors.Actions
{
	[System.Serializable]
	public class SharedScriptableCommand : SharedVariable<ScriptableCommand>
	{
		public static implicit operator SharedScriptableCommand(ScriptableCommand value)
		{
			return new SharedScriptableCommand { mValue = value };
		}
	}
}
