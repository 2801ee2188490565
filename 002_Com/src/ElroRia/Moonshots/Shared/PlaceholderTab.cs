/*
 * Tab that spawns a placeholder label after its base data. Promise.Sequence starts the spawn only
 * once base.InitializeData has finished, whereas Promise.All starts both at once.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class PlaceholderTab : TabWidget<WidgetParameters>
    {
		#region fields

		[ SerializeField, SlotConstrain( typeof( PlaceholderLabel ) ) ]
		protected PlaceholderLabelSlotContent Placeholder = null;

        #endregion fields

		#region methods

		protected override IPromise InitializeData()
		{
			return Promise.Sequence(
				() => base.InitializeData(), 
				() => SpawnContentInLayout( Placeholder, Placeholder.Parameters )
				);
		}

		#endregion
    }
}
