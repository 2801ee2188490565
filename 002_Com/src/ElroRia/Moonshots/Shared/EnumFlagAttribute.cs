using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Inspector hint: an enum field edited as a set of flags.
	/// </summary>
	public class EnumFlagAttribute : PropertyAttribute
	{
	}
}
