/*
 * Dialog for editing the profile status. After its base initialization it spawns the shared input
 * widget, prefilled with CurrentInputString. On the affirmative action it sends a
 * ProfileStatusChangeRequestEvent with the entered text and then closes. Unlike the name dialog it
 * shows no consumable cost, though it still passes ChangeStringConsumableId on to the widget.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.PlayerProfile
{
    public class PlayerProfileStatusUpdateInputDialog : DialogWidget<PlayerProfileInputStringDialogParameters>
    {
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(InputStringDialogWidget))]
        protected SlotContent Content;

        protected override IPromise InitializeData()
        {
            InputStringDialogWidgetParameters widgetParams = new InputStringDialogWidgetParameters(Model.CurrentInputString, Model.ChangeStringConsumableId);
            return Moonshots.Shared.Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(Content, widgetParams));
        }

        protected override void OnAffirmative()
        {
            UnityEngine.Debug.Log("Update Status To: " + Content.As<InputStringDialogWidget>().GetCurrentInputString());

            var request = new ProfileStatusChangeRequestEvent(Content.As<InputStringDialogWidget>().GetCurrentInputString());
            EventsManager.SendEvent(request);

            Close();
        }
    }
}
