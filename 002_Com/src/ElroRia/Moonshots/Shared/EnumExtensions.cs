/*
 * Tests whether every bit of a flag is set in an enum value, after requiring both values to be of
 * the same enum type.
 */
namespace ElroRia.Moonshots.Shared
{
	using System;

	public static class EnumExtensions
	{
		public static bool HasFlag(this Enum owner, Enum flag)
		{
			var ownerTypeString = owner.GetType();
			var flagTypeString = flag.GetType();
			var isDifferentTypes = ownerTypeString != flagTypeString;

			if (isDifferentTypes)
			{
				throw new ArgumentException("Argument_EnumTypeDoesNotMatch");
			}

			ulong uintFlag = Convert.ToUInt64(flag);
			ulong uintOwner = Convert.ToUInt64(owner);

			// A zero flag always matches, since any value ANDed with 0 is 0.
			bool result = (uintOwner & uintFlag) == uintFlag;

			return result;
		}
	}
}
