using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// This component is used for displaying troop count of troop type inside a march or town and should be attached to prefab of <see cref="MarchTroopsList"/>.<br/>
    /// This component contains the unit name and count of troop of given type in list of troops in some march.
    /// </summary>
    public class MarchTroopsEntry : ListEntry<MarchTroopsEntryParameters>
    {
        /// <summary>
        /// The slot in which a <see cref="LabelWidget"/> will be placed.
        /// <see cref="UnitName"/> will show the unit type name.
        /// </summary>
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField]
        public LabelSlotContent UnitName;
        
        /// <summary>
        /// The slot in which a <see cref="LabelWidget"/> will be placed.
        /// <see cref="UnitCount"/> will show count of given unit type that are a part of owner's troop collection. 
        /// </summary>
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField]
        public LabelSlotContent UnitCount;

        protected override IPromise InitializeData()
        {
            // UnitName is passed to the localization system as a key, so it must not be given text
            // that has already been localized.
            UnitName.Parameters.LocalizedText = Systems.Get<LocalizationSystem>().Text(Model.UnitName);
            // The count is formatted as a quantity string rather than as the raw number.
            UnitCount.Parameters.LocalizedText = Model.UnitCount.ToQuantityString();

            return Promise.All(
                base.InitializeData(), 
                SpawnContentInLayout(UnitName, UnitName.Parameters), 
                SpawnContentInLayout(UnitCount, UnitCount.Parameters)
            );
        }
    }
}
