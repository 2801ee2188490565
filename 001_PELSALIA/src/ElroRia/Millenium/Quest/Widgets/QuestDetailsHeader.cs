/*
 * Builds the header of a quest details view for one base quest: its name, description, icon, a
 * progress bar and one button that either collects a finished quest or guides the player toward an
 * unfinished one. InitializeData fills the slot parameters and spawns the five slots together.
 * Once they are spawned, OnInitialized styles the button and fills the bar, and each
 * QuestsUpdatedEvent repeats those two steps so the view follows quest state. Quest data comes
 * from the quests system's base quest handler, cached in Awake ahead of base.Awake.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class QuestDetailsHeader : Widget<QuestDetailsHeaderParameters>
    {
        /// <summary>
        /// Screen whose asset name is sent in a CloseScreen event after the quest is collected.
        /// </summary>
        [SerializeField]
        private AssetReference _questDetailsScreen;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent CollectButton;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent DescriptionText;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent TaskTitle;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent QuestIcon;

        [SerializeField, SlotConstrain(typeof(ProgressBar))]
        protected SlotContent Progressbar;

        [SerializeField]
        private Sprite _defaultSprite;

        /// <summary>
        /// Style and localization id the button takes when the quest is completed;
        /// _showButtonParameters below supplies them otherwise.
        /// </summary>
        [SerializeField]
        private DefaultButtonParameters _collectButtonParameters;

        [SerializeField]
        private DefaultButtonParameters _showButtonParameters;

        private QuestBaseQuestHandler _baseQuestHandler;
        private QuestsSystem _questSystem;

        #region UI Callbacks
        protected override void Awake()
        {
            _baseQuestHandler = Systems.Get<QuestsSystem>().BaseQuestHandler;
            _questSystem = Systems.Get<QuestsSystem>();

            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // Choosing the action here lets the button spawn with a working callback; ToggleButton
            // later sets it again along with style and text.
            if (_baseQuestHandler.IsQuestCompleted(Model.BaseQuestId))
            {
                CollectButton.Parameters.Action = OnCollectButton;
            }
            else
            {
                CollectButton.Parameters.Action = OnShowButton;
            }

            DescriptionText.Parameters.LocalizedText = _baseQuestHandler.GetLocalizedQuestDescription(Model.BaseQuestId);
            TaskTitle.Parameters.LocalizedText = _baseQuestHandler.GetLocalizedQuestName(Model.BaseQuestId);
            var iconSpriteName = _baseQuestHandler.GetQuestIconId(Model.BaseQuestId);
            // A non-empty icon id from the handler is used; otherwise the name of the serialized
            // default sprite becomes the sprite id.
            QuestIcon.Parameters.SpriteId = iconSpriteName != string.Empty ? iconSpriteName : _defaultSprite.name;

            // All five slots spawn in parallel, and the returned promise resolves once all have
            // finished; OnInitialized relies on these spawned widgets.
            return Promise.All(new[]
            {
                SpawnContentInLayout(CollectButton, CollectButton.Parameters),
                SpawnContentInLayout(DescriptionText, DescriptionText.Parameters),
                SpawnContentInLayout(TaskTitle, TaskTitle.Parameters),
                SpawnContentInLayout(Progressbar),
                SpawnContentInLayout(QuestIcon, QuestIcon.Parameters)
            });
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Both calls work on the spawned button and progress bar widgets, so they run here
            // rather than in InitializeData.
            ToggleButton();
            SetProgressbar();
        }

        /// <summary>
        /// Completion is checked on every call, so the button switches from show to collect when
        /// quest state changes. The style and loc id are copied into the slot parameters and
        /// reapplied to the live widget, then the matching action is set.
        /// </summary>
        private void ToggleButton()
        {
            if (_baseQuestHandler.IsQuestCompleted(Model.BaseQuestId))
            {
                CollectButton.Parameters.Style = _collectButtonParameters.Style;
                CollectButton.Parameters.LocId = _collectButtonParameters.LocId;
                CollectButton.As<DefaultButtonWidget>().ApplyParameters(CollectButton.Parameters);
                CollectButton.As<DefaultButtonWidget>().SetAction(OnCollectButton);
            }
            else
            {
                CollectButton.Parameters.Style = _showButtonParameters.Style;
                CollectButton.Parameters.LocId = _showButtonParameters.LocId;
                CollectButton.As<DefaultButtonWidget>().ApplyParameters(CollectButton.Parameters);
                CollectButton.As<DefaultButtonWidget>().SetAction(OnShowButton);
            }
        }

        private void SetProgressbar()
        {
            var maxValue = _baseQuestHandler.GetBaseQuestConditionValue(Model.BaseQuestId);
            var innerValue = _baseQuestHandler.GetBaseQuestCurrentProgress(Model.BaseQuestId);
            // Float division: with a condition value of 10 and progress 4, percent is 0.4.
            var percent = (float)innerValue / maxValue;

            //Localized Amount Text
            var locAmountText = _questSystem.GetLocalizedAmountText(Model.BaseQuestId, innerValue, maxValue);
            // With no amount text and an unfinished quest, the bar is drawn empty instead of
            // partly filled. For example, 4 of 10 with empty text shows 0, while 10 of 10 shows
            // full.
            var condition = string.IsNullOrEmpty(locAmountText) && percent < 1;

            Progressbar.As<ProgressBar>().SetPrimaryFillValue(condition ? 0 : percent);
            Progressbar.As<ProgressBar>().SetLocalizedLeftText(locAmountText);
            // The right-hand text is cleared on every refresh.
            Progressbar.As<ProgressBar>().SetRightText(string.Empty);
        }

        #endregion

        #region Button Callbacks

        private void OnShowButton()
        {
            // Guidance is sent only when the handler returns a non-null result for this quest;
            // otherwise the click does nothing.
            var characterSheet = _baseQuestHandler.GetBaseQuestCharacteristicWod_System(Model.BaseQuestId);
            if (characterSheet != null)
            {
                EventsManager.SendEvent(new GuideQuestEvent().Set(Model.BaseQuestId, GuideQuestEvent.GuidanceType.Direct));
            }
        }

        /// <summary>
        /// Sends the finish event for the quest first, then closes the details screen.
        /// </summary>
        private void OnCollectButton()
        {
            //Finish and Collect Quest
            _baseQuestHandler.SendFinishQuestEvent(Model.BaseQuestId);
            EventsManager.SendEvent(new CloseScreen().Set(_questDetailsScreen.AssetName));
        }
        #endregion

        #region Event Callbacks

        /// <summary>
        /// The payload is not read; any quest update triggers a full refresh of the button and the
        /// progress bar.
        /// </summary>
        private void OnQuestsUpdatedEvent(QuestsUpdatedEvent eventData)
        {
            ToggleButton();
            SetProgressbar();
        }

        #endregion

        #region Event Listeners

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<QuestsUpdatedEvent>(OnQuestsUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Clears every listener registered through this.Listeners(), not only the
            // QuestsUpdatedEvent one added above.
            this.Listeners().RemoveAll();
        }
        #endregion
    }
}
