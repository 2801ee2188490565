/*
 * Shows one right in a rank's rights list: its name, and an icon chosen by whether the rights
 * handler reports the right as available at the row's rank. Both values are set on the slot
 * parameters first. The base initialization and the two spawns then run in parallel.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.ViewRankScreen
{
    public class ViewRankDetailsRight : ListEntry<AllianceViewRightParameters>
    {
        #region LayoutSlots

        [SerializeField]
        [SlotConstrain(constrainType: typeof(LabelWidget))]
        protected LabelSlotContent Name;

        [SerializeField]
        [SlotConstrain(constrainType: typeof(ImageWidget))]
        protected ImageSlotContent AvailableIcon;

        #endregion

        /// <summary>
        /// The available icon is used when IsRightAvailableAtRank returns true, otherwise the
        /// unavailable one.
        /// </summary>
        [SerializeField] private ImageParameters _unavialableIcon;
        [SerializeField] private ImageParameters _avialableIcon;

        protected override IPromise InitializeData()
        {
            AllianceRightsRankHandler allianceRightsRankHandler = Systems.Get<AllianceSystem>().AllianceRightsRankHandler;
            bool includeIcon = allianceRightsRankHandler.IsRightAvailableAtRank(Model.RightId, Model.RankId);
            AvailableIcon.Parameters = includeIcon ? _avialableIcon : _unavialableIcon;
            Name.Parameters.Text = allianceRightsRankHandler.GetRightsName(Model.RightId);

            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(Name, Name.Parameters),
                SpawnContentInLayout(AvailableIcon, AvailableIcon.Parameters));
        }
    }
}
