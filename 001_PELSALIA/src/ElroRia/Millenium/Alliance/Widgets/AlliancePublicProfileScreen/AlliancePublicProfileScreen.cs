/*
 * Shows another alliance's public profile by spawning a title bar, a header for the alliance whose
 * id is in the parameters, an action bar, a description title and a description, then running base
 * initialization. The header's action sends a join request for that alliance. A later join-attempt
 * event that succeeded for the same id closes every screen listed in the alliance helper's screen
 * ids.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.AlliancePublicProfileScreen
{
    public class AlliancePublicProfileScreenParameters : ScreenParameters
    {
        public long AllianceId;

        public AlliancePublicProfileScreenParameters(long allianceId)
        {
            AllianceId = allianceId;
        }

        /// <summary>
        /// Chains to the id constructor, so AllianceId is 0 here.
        /// </summary>
        public AlliancePublicProfileScreenParameters() : this(0)
        {
        }
    }

    public class AlliancePublicProfileScreen : ScreenWidget<AlliancePublicProfileScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBarBase))]
        protected StringSlotContent TitleBar;

        [SerializeField]
        [SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent DescriptionTitle;

        [SerializeField]
        [SlotConstrain(typeof(AlliancePublicProfileActionbar))]
        protected SlotContent ActionBar;

        [SerializeField]
        [SlotConstrain(typeof(AlliancePublicProfileDescription))]
        protected SlotContent Description;

        [SerializeField]
        [SlotConstrain(typeof(AllianceScreenHeader))]
        protected SlotContent AllianceHeader;

        protected override IPromise InitializeData()
        {
            // Each spawn is wrapped in a lambda, so it only starts when the sequence calls it, and
            // the base step comes after all slots are spawned.
            return Promise.Sequence(() =>
                    SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                () => SpawnContentInLayout(AllianceHeader,
                    new AllianceScreenHeaderParameters(Model.AllianceId, OnAllianceScreenHeaderAction)),
                () => SpawnContentInLayout(ActionBar, Model),
                () => SpawnContentInLayout(DescriptionTitle, DescriptionTitle.Parameters),
                () => SpawnContentInLayout(Description, Model), 
                () => base.InitializeData()
            );
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<AllianceJoinedAttemptEvent>(OnAllianceJoinedAttemptEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // RemoveAll clears every listener registered through this.Listeners(), not only the
            // join-attempt one added above.
            this.Listeners().RemoveAll();
        }

        private void OnAllianceScreenHeaderAction()
        {
            EventsManager.SendEvent(new JoinAllianceEvent().Set(Model.AllianceId));
        }

        private void OnAllianceJoinedAttemptEvent(AllianceJoinedAttemptEvent eventData)
        {
            // Failed attempts and events for any other alliance are ignored, so the screen stays
            // open.
            if (eventData.AllianceId == Model.AllianceId && eventData.JoiningSuccessful)
            {
                EventsManager.SendEvent(new CloseScreens().Set(Systems.Get<AllianceSystem>().AllianceHelper.AllAllianceScreenIds));
            }
        }
    }
}
