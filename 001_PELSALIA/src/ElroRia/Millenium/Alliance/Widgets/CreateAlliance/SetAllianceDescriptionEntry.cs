/*
 * Description entry of the alliance form. It seeds the shared validator's Description with a
 * default text and then spawns a title, a notification label and a description swipe. The swipe
 * receives the whole entry model, so it works on the same validator.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets.CreateAlliance
{
    public class SetAllianceDescriptionEntry : Widget<CreateAllianceEntryParameters>
    {
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent Title;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Notification;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(AllianceDescriptionSwipe))]
        protected SlotContent DescriptionSwipe;

        protected override IPromise InitializeData()
        {
            // This runs on every initialization and overwrites any description already stored on
            // the validator.
            Model.CreateAllianceValidator.Description = "Join us";

            return Promise.All(SpawnContentInLayout(Title, Title.Parameters), 
                               SpawnContentInLayout(Notification, Notification.Parameters),
                               SpawnContentInLayout(DescriptionSwipe, Model));
        }
    }
}
