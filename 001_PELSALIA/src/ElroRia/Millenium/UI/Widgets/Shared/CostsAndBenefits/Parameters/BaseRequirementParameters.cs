/*
 * Default parameters for a requirement entry, which subclasses override: "none" icon and
 * description format, always fulfilled, and monitoring hooks that do nothing. RequirementSystem
 * resolves the requirements system from Systems on each access.
 */
using System;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.RequirementSystem;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters
{
    public class BaseRequirementParameters : WidgetParameters
	{
        protected MillenniumRequirementsSystem RequirementSystem
        {
            get
            {
                return Systems.Get<MillenniumRequirementsSystem>();
            }
        }

		public virtual string Icon
		{
			get
			{
				return "none";
			}
		}

		public virtual string DescriptionFormat
		{
			get
			{
				return "none";
			}
		}

		public virtual bool IsFulfilled
		{
			get
			{
				return true;
			}
		}

		public virtual void Monitor(Action<bool> callback)
		{
		}

		public virtual void UnMonitor(Action<bool> callback)
		{
		}
	}
}
