/*
 * Draws one base quest row: a title and task text from the base quest handler, a row button that
 * opens the quest details screen, a complete button and a checkmark icon. InitializeData wires
 * both button actions and spawns all five slots together. After initialization and on every data
 * change, the row's category type decides which of the complete button and the checkmark is
 * enabled. Pressing complete passes this row's quest id to the handler's finish request.
 */
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Promise = ElroRia.Moonshots.Shared.Promise;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class BaseQuestEntry : ListEntry<BaseQuestEntryParameters>
    {
        /// <summary>
        /// Its asset name is sent with OpenScreen when the row button is pressed.
        /// </summary>
        [SerializeField]
        private AssetReference _questDetailsScreen;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Task;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Button;
        
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent CompleteButton;
        
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent CheckmarkIcon;

        protected override IPromise InitializeData()
        {
            // The actions go into the parameters before the buttons are spawned with those
            // parameters.
            Button.Parameters.Action = OnEntryButton;
            CompleteButton.Parameters.Action = OnCompleteQuestButton;

            var questHandler = Systems.Get<QuestsSystem>().BaseQuestHandler;
            Title.Parameters.LocalizedText = questHandler.GetLocalizedQuestName(Model.BaseQuestId);
            Task.Parameters.LocalizedText = questHandler.GetLocalizedQuestDescription(Model.BaseQuestId);
            // All five spawns start at once, and the returned promise settles once all of them
            // have.
            return Promise.All(
                SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(Task, Task.Parameters),
                SpawnContentInLayout(Button, Button.Parameters),
                SpawnContentInLayout(CompleteButton, CompleteButton.Parameters),
                SpawnContentInLayout(CheckmarkIcon, CheckmarkIcon.Parameters));
        }

        /// <summary>
        /// Done quests swap the checkmark for the complete button. Other categories keep the
        /// layout's default slot states, also on a Done row reused for a quest in progress.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();
            SwapDoneSlots();
        }

        /// <summary>
        /// Same slot swap as in OnInitialized, since a reused row can become Done, or leave it.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            // The labels already exist at this point, so the new name and description are written
            // straight into them.
            SwapDoneSlots();
            var questHandler = Systems.Get<QuestsSystem>().BaseQuestHandler;
            Title.As<LabelWidget>().SetTextRaw(questHandler.GetLocalizedQuestName(Model.BaseQuestId));
            Task.As<LabelWidget>().SetTextRaw(questHandler.GetLocalizedQuestDescription(Model.BaseQuestId));
            return base.OnDataChanged();
        }

        private void OnCompleteQuestButton()
        {
            // Finishing is handed to the base quest handler with this row's quest id.
            Systems.Get<QuestsSystem>().BaseQuestHandler.SendFinishQuestEvent(Model.BaseQuestId);
        }

        private void SwapDoneSlots()
        {
            // For example, a Done row enables the complete button and disables the checkmark, and
            // any other type does the reverse.
            bool done = Model.BaseQuestCategoryType == BaseQuestCategoryType.Done;
            _layoutInstance.SetSlotEnable(CompleteButton, done);
            _layoutInstance.SetSlotEnable(CheckmarkIcon, !done);
        }

        private void OnEntryButton()
        {
            // Opens the details screen by asset name and passes this row's quest id.
            EventsManager.SendEvent(new OpenScreen().Set(_questDetailsScreen.AssetName, new QuestDetailsScreenParameters(Model.BaseQuestId)));
        }
    }

    public class BaseQuestEntryParameters : WidgetParameters
    {
        public int BaseQuestId;
        public BaseQuestCategoryType BaseQuestCategoryType;

        /// <summary>
        /// When the type is omitted it defaults to Other, so the row shows the checkmark rather
        /// than the complete button.
        /// </summary>
        public BaseQuestEntryParameters(int baseQuestId, BaseQuestCategoryType baseQuestCategoryType = BaseQuestCategoryType.Other)
        {
            BaseQuestId = baseQuestId;
            BaseQuestCategoryType = baseQuestCategoryType;
        }

        public BaseQuestEntryParameters()
        {
            // The parameterless form gives quest id 0 and type Other.
            BaseQuestId = 0;
            BaseQuestCategoryType = BaseQuestCategoryType.Other;
        }
    }
}
