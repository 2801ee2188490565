/*
 * Draws one quest-book row for a quest type, with a title, icons, availability labels, a reset
 * timer and a button that opens a configured screen. InitializeData copies type data from the
 * model into the slots and spawns all seven in parallel. After spawning, and again on each
 * QuestsUpdatedEvent, CheckQuestType shows or hides slots for the type and SetAmount writes the
 * daily count. SetAmount and OnButtonClicked are virtual so subclasses can change them.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class QuestbookEntry : Widget<QuestbookEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Available;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AvailableAmount;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent QuestTypeIcon;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent CompletedIcon;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Button;

        [SerializeField, SlotConstrain(typeof(QuestResetTimer))]
        protected QuestResetTimerSlotContent ResetTime;

        /// <summary>
        /// One event instance is kept for the widget and refilled with Set on each click.
        /// </summary>
        protected OpenScreen OpenScreen = new OpenScreen();

        protected override IPromise InitializeData()
        {
            Button.Parameters.Action = OnButtonClicked;

            Title.Parameters.LocId = Model.QuestTypeName;
            // Passing the type on decides which reset time the timer shows and whether it
            // registers for updates.
            ResetTime.Parameters.QuestType = Model.QuestType;
            QuestTypeIcon.Parameters.Sprite = Model.CategoryIcon;

            return Promise.All(new[]
            {
                SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(Available, Available.Parameters),
                SpawnContentInLayout(AvailableAmount, AvailableAmount.Parameters),
                SpawnContentInLayout(QuestTypeIcon, QuestTypeIcon.Parameters),
                SpawnContentInLayout(CompletedIcon, CompletedIcon.Parameters),
                SpawnContentInLayout(Button, Button.Parameters),
                SpawnContentInLayout(ResetTime, ResetTime.Parameters)
            });
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Slot toggling works on the layout instance, so it runs after the spawn completes.
            CheckQuestType();
            SetAmount();
        }

        /// <summary>
        /// Only daily quests get a count, written as completed against EntryAmount. With 2
        /// completed and the default EntryAmount of 3, the label receives the localized amount text
        /// for 2 and 3. Other types leave AvailableAmount untouched.
        /// </summary>
        protected virtual void SetAmount()
        {
            var questsSystem = Systems.Get<QuestsSystem>();
            var completedQuests = questsSystem.GetCompletedQuestsAmount(Model.QuestType);
            if (Model.QuestType == QuestType.DailyQuest)
            {
                AvailableAmount.As<LabelWidget>().SetTextRaw(questsSystem.GetLocalizedAmountText(completedQuests,
                    Model.EntryAmount));
            }
        }

        /// <summary>
        /// Base quests hide both availability labels and the timer, and show CompletedIcon only
        /// while the base quest handler reports completed quests. Daily quests hide only the
        /// Available label. Other types change no slots here and keep whatever state the layout
        /// gives them.
        /// </summary>
        private void CheckQuestType()
        {
            if (Model.QuestType == QuestType.BaseQuest)
            {
                _layoutInstance.DisableSlot(Available);
                _layoutInstance.DisableSlot(AvailableAmount);
                _layoutInstance.DisableSlot(ResetTime);
                // This is rechecked on each quest update, so the icon appears or disappears as
                // completion changes.
                if (Systems.Get<QuestsSystem>().BaseQuestHandler.HaveCompletedQuests)
                {
                    _layoutInstance.EnableSlot(CompletedIcon);
                }
                else
                {
                    _layoutInstance.DisableSlot(CompletedIcon);
                }
            }

            if (Model.QuestType == QuestType.DailyQuest)
            {
                _layoutInstance.DisableSlot(Available);
            }
        }

        protected virtual void OnButtonClicked()
        {
            // Opens the screen named by the model's ScreenToOpen asset.
            EventsManager.SendEvent(OpenScreen.Set(Model.ScreenToOpen.AssetName));
        }

        #region Event Listeners

        private void OnQuestsUpdated(QuestsUpdatedEvent eventData)
        {
            CheckQuestType();
            SetAmount();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<QuestsUpdatedEvent>(OnQuestsUpdated);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Removes every listener registered through this.Listeners(), including the one added
            // above.
            this.Listeners().RemoveAll();
        }

        #endregion
    }

    [Serializable]
    public class QuestbookEntryParameters : WidgetParameters
    {
        public AssetReference ScreenToOpen;
        public Sprite CategoryIcon;
        public QuestType QuestType;
        public LocalizationKey QuestTypeName;
        public LocalizationKey QuestTypeDescription;
        /// <summary>
        /// Daily-quest target count used by SetAmount; it is 3 unless serialized data overrides it.
        /// </summary>
        public int EntryAmount = 3;

        public QuestbookEntryParameters()
        {
        }
    }

    [Serializable]
    public class QuestbookEntrySlotContent : SlotContent
    {
        public QuestbookEntryParameters Parameters = new QuestbookEntryParameters();
    }
}
