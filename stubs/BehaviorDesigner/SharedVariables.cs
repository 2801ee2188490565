// Stand-in for the Behavior Designer runtime's built-in shared variable types
// (BehaviorDesigner.Runtime.SharedInt, SharedBool, ...): each converts from its plain value.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	[Serializable]
	public class SharedInt : SharedVariable<int>
	{
		public static implicit operator SharedInt(int value)
		{
			return new SharedInt { mValue = value };
		}
	}

	[Serializable]
	public class SharedBool : SharedVariable<bool>
	{
		public static implicit operator SharedBool(bool value)
		{
			return new SharedBool { mValue = value };
		}
	}

	[Serializable]
	public class SharedFloat : SharedVariable<float>
	{
		public static implicit operator SharedFloat(float value)
		{
			return new SharedFloat { mValue = value };
		}
	}

	[Serializable]
	public class SharedString : SharedVariable<string>
	{
		public static implicit operator SharedString(string value)
		{
			return new SharedString { mValue = value };
		}
	}

	[Serializable]
	public class SharedTransform : SharedVariable<Transform>
	{
		public static implicit operator SharedTransform(Transform value)
		{
			return new SharedTransform { mValue = value };
		}
	}

	[Serializable]
	public class SharedRect : SharedVariable<Rect>
	{
		public static implicit operator SharedRect(Rect value)
		{
			return new SharedRect { mValue = value };
		}
	}
}
