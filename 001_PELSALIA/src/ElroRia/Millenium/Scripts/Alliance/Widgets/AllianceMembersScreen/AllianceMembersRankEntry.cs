/*
 * Renders a rank header row in the members list: a localized rank name and a rank icon, spawned
 * together. Parameters are filled by the members screen from each rank wod.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen
{
    public class AllianceMembersRankEntry : Widget<AllianceMembersRankEntryParameters>
    {
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField] protected LabelSlotContent RankLabel;
        
        [SlotConstrain(typeof(ImageWidget))]
        [SerializeField] protected ImageSlotContent RankIconImage;
        
        protected override IPromise InitializeData()
        {
            RankLabel.Parameters.LocId = Model.RankName;
            // The sprite id is passed through unchanged from the rank wod's IconId.
            RankIconImage.Parameters.SpriteId = Model.RankIconSpriteId;
            return Promise.All(SpawnContentInLayout(RankLabel, RankLabel.Parameters), SpawnContentInLayout(RankIconImage, RankIconImage.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Preserve-aspect is set after base.OnInitialized, once the image widget has been
            // spawned.
            RankIconImage.As<ImageWidget>().SetPreserveAspect(true);
        }
    }

    public class AllianceMembersRankEntryParameters : WidgetParameters
    {
        public int Rank;
        public LocalizationKey RankName;
        public string RankIconSpriteId;
    }
}
