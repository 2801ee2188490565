/*
 * Builds the action bar on an alliance's public profile. InitializeData attaches handlers to the
 * members and statistics buttons, spawns both, and resolves once both spawns finish. Each handler
 * looks up the screen category name for its screen type through AllianceSystem. It then sends an
 * OpenScreen event whose parameters carry the AllianceId from this widget's model. The target
 * screen can then load data for the alliance being viewed rather than the player's own.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.AlliancePublicProfileScreen
{
    public class AlliancePublicProfileActionbar : Widget<AlliancePublicProfileScreenParameters>
    {
        [SlotConstrain(typeof(DefaultButtonWidget))] [SerializeField] protected DefaultButtonSlotContent MembersButton;
        [SlotConstrain(typeof(DefaultButtonWidget))] [SerializeField] protected DefaultButtonSlotContent CommentsButton;
        [SlotConstrain(typeof(DefaultButtonWidget))] [SerializeField] protected DefaultButtonSlotContent StatisticsButton;
        [SlotConstrain(typeof(DefaultButtonWidget))] [SerializeField] protected DefaultButtonSlotContent LeaderButton;
        
        protected override IPromise InitializeData()
        {
            // The handlers go into the slot parameters before spawning, so each button widget
            // receives its action along with the rest of its parameters.
            MembersButton.Parameters.Action = OnMembersButton;
            StatisticsButton.Parameters.Action = OnStatisticsButton;
            return Promise.All(SpawnContentInLayout(MembersButton, MembersButton.Parameters),
                SpawnContentInLayout(StatisticsButton, StatisticsButton.Parameters));
        }
        
        private void OnMembersButton()
        {
            // The category name comes from the alliance helper rather than a constant, so the
            // event opens whichever screen is registered for the Members type.
            var screenCategoryName = Systems.Get<AllianceSystem>().AllianceHelper.GetAllianceScreenCategoryNameByType(AllianceScreenCategoryType.Members);
            EventsManager.SendEvent(
                new OpenScreen().Set(screenCategoryName, new AllianceMembersScreenParameters().Set(Model.AllianceId)));
        }
        
        private void OnCommentsButton()
        {
        }
        
        private void OnStatisticsButton()
        {
            // AllianceStatsScreenParameters takes the id through its constructor, unlike the
            // members parameters, which use a chained Set call.
            var screenCategoryName = Systems.Get<AllianceSystem>().AllianceHelper.GetAllianceScreenCategoryNameByType(AllianceScreenCategoryType.AllianceStats);
            EventsManager.SendEvent(
                new OpenScreen().Set(screenCategoryName, new AllianceStatsScreenParameters(Model.AllianceId)));
        }
        
        private void OnLeaderButton()
        {
        }
    }
}
