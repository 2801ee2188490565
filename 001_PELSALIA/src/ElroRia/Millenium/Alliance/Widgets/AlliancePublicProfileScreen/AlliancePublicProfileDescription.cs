/*
 * Shows an alliance's description in a single label. The first text comes from the alliance that
 * AllianceSystem already holds for the model's AllianceId. Later GotAllianceQueryEvent replies for
 * the same id overwrite the spawned label directly. Listeners are registered in AddListeners and
 * all removed together in RemoveListeners.
 */
using PELSALIA.Millennium;
using Com.Elroria.Millennium.Protobuf.Alliance;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.AlliancePublicProfileScreen
{
    public class AlliancePublicProfileDescription : Widget<AlliancePublicProfileScreenParameters>
    {
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField] protected LabelSlotContent Description;

        protected override IPromise InitializeData()
        {
            var alliance = Systems.Get<AllianceSystem>().GetAlliance(Model.AllianceId);
            // If the alliance is not yet available or has no description, the label spawns with
            // whatever text its parameters already hold, and a later query reply can fill it in.
            if (alliance != null && alliance.AllianceDescription != null)
            {
                Description.Parameters.Text = alliance.AllianceDescription;
            }
            return Promise.All(SpawnContentInLayout(Description, Description.Parameters));
        }

        protected override void AddListeners()
        {
            this.Listeners().Add<GotAllianceQueryEvent>(OnGotAllianceQueryEvent);
            base.AddListeners();
        }
        
        protected override void RemoveListeners()
        {
            // RemoveAll drops every listener this widget registered, so the single Add in
            // AddListeners needs no matching Remove.
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        private void OnGotAllianceQueryEvent(GotAllianceQueryEvent eventData)
        {
            // Replies for other alliance ids are ignored.
            if (eventData.Alliance.AllianceId != Model.AllianceId)
                return;

            // This updates the live label widget, not Description.Parameters, so the parameters
            // still hold the text from initialization.
            Description.As<LabelWidget>().SetText(eventData.Alliance.AllianceDescription);
        }
    }
}
