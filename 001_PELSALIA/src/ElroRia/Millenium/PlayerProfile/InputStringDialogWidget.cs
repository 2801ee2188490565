/*
 * Shows a text input under a description label, and a dialog that wraps it to edit the player
 * profile name. The dialog turns its own PlayerProfileInputStringDialogParameters into
 * InputStringDialogWidgetParameters. It runs its base initialization, then spawns the input widget
 * into its Content slot. The widget copies the current string into the input field and spawns both
 * slots in parallel. When a consumable id is set, the dialog shows that consumable's cost on the
 * affirmative button, and on confirm it reads the typed text back through GetCurrentInputString.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.PlayerProfile
{
    public class InputStringDialogWidget : DialogWidgetBase<InputStringDialogWidgetParameters>
    {
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent DescriptionTextField;
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(InputFieldWidget))]
        private InputFieldSlotContent InputTextField;

        protected override IPromise InitializeData()
        {
            return this.SpawnContent();
        }

        private IPromise SpawnContent()
        {
            // The input field slot is spawned with these same parameters, so the text must be
            // written into them before SpawnContentInLayout runs.
            InputTextField.Parameters.InputFieldText.Text = Model.CurrentString;
            return Moonshots.Shared.Promise.All(SpawnContentInLayout(InputTextField, InputTextField.Parameters), SpawnContentInLayout(DescriptionTextField, DescriptionTextField.Parameters));
        }

        public string GetCurrentInputString()
        {
            // Reads the text from the spawned widget rather than from Parameters, so whatever the
            // user typed is returned.
            return InputTextField.As<InputFieldWidget>().InputText;
        }
    }

    public class InputStringDialogWidgetParameters : WidgetParameters
    {
        public string CurrentString { get; private set; }
        public int ChangeStringConsumable { get; private set; }

        public InputStringDialogWidgetParameters(string currentString, int changeStringConsumable = 0)
        {
            CurrentString = currentString;
            ChangeStringConsumable = changeStringConsumable;
        }

        /// <summary>
        /// The parameterless form fills CurrentString with a placeholder and leaves
        /// ChangeStringConsumable at 0.
        /// </summary>
        public InputStringDialogWidgetParameters()
        {
            CurrentString = "Default String Here";
        }
    }
}

namespace ElroRia.Millenium.PlayerProfile
{
    public class PlayerProfileInputStringDialogParameters : DialogParameters
    {
        public string CurrentInputString;

        public int ChangeStringConsumableId;
    }

    public class PlayerProfileNameUpdateInputDialog : DialogWidget<PlayerProfileInputStringDialogParameters>
    {
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(InputStringDialogWidget))]
        protected SlotContent Content;

        protected override IPromise InitializeData()
        {
            // An id of 0 means no consumable, and the affirmative button's inline text is then
            // left as it is.
            if (Model.ChangeStringConsumableId != 0)
            {
                double consumableCost = Systems.Get<Moonshots.Millenium.Consumables.ConsumablesSystem>().GetCost(Model.ChangeStringConsumableId);
                ActionBar.Parameters.Affirmative.OptionalInlineText = consumableCost.ToQuantityString();
            }

            // Sequence finishes the base initialization before the input widget is spawned into
            // Content.
            InputStringDialogWidgetParameters widgetParams = new InputStringDialogWidgetParameters(Model.CurrentInputString, Model.ChangeStringConsumableId);
            return Moonshots.Shared.Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(Content, widgetParams));
        }

        protected override void OnAffirmative()
        {
            UnityEngine.Debug.Log("Update Name To: " + Content.As<InputStringDialogWidget>().GetCurrentInputString());

            Close();
        }
    }
}
