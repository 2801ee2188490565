using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Widgets
{
	//Doesn't need to be a slot content behaviour but designer prefers it this way
	public class PrefabDisplaySlotContentBehavior : SlotContentBehaviour, IHasParameters
	{
		/// <summary>
		/// Constrains the slot to content that uses a PrefabDisplayWidgetParameters model.
		/// </summary>
		[NonSerialized, SlotConstrain(typeof(IUseWidgetModel<PrefabDisplayWidgetParameters>))]
		protected SlotContent SlotContent;
		public PrefabDisplayWidgetParameters PrefabDisplayParameters;

		public object Parameters => PrefabDisplayParameters;
	}
}
