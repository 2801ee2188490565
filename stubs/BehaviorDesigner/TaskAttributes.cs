// Stand-in for the Behavior Designer runtime's task attributes (BehaviorDesigner.Runtime.Tasks):
// editor metadata on tasks and their fields, kept as plain values.
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class TaskCategoryAttribute : Attribute
	{
		public TaskCategoryAttribute(string category)
		{
			Category = category;
		}

		public string Category { get; }
	}

	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class TaskDescriptionAttribute : Attribute
	{
		public TaskDescriptionAttribute(string description)
		{
			Description = description;
		}

		public string Description { get; }
	}

	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class TaskIconAttribute : Attribute
	{
		public TaskIconAttribute(string iconPath)
		{
			IconPath = iconPath;
		}

		public string IconPath { get; }
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
			Tooltip = tooltip;
		}

		public string Tooltip { get; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RequiredFieldAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SharedRequiredAttribute : Attribute
	{
	}
}
