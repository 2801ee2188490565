/*
 * Shows a label with the time left until quests of the model's type reset. The text is built once
 * when the label spawns. For every quest type other than BaseQuest, it is rebuilt on each update
 * registered with UpdatesManager while listeners are active.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class QuestResetTimer : Widget<QuestResetTimerParameters>
    {
        [SerializeField]
        private LocalizationKey ResetsInLocalizationKey;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Time;

        protected override IPromise InitializeData()
        {
            // The label starts from the model's label parameters, and only its text is replaced.
            Time.Parameters = Model.ResetLabelParameters;
            Time.Parameters.LocalizedText = GetLocalizedText();

            return Promise.All(new[]
            {
                SpawnContentInLayout(Time, Time.Parameters)
            });
        }

        private void UpdateResetTime()
        {
            Time.As<LabelWidget>().SetTextRaw(GetLocalizedText());
        }

        private string GetLocalizedText()
        {
            var timeUntilReset = Systems.Get<QuestsSystem>().GetTimeUntilResetByQuestType(Model.QuestType);
            // Negative remaining time is clamped to 0, so an overdue reset shows zero rather than
            // a negative duration.
            var timeString = Mathf.Clamp((int)timeUntilReset, 0, int.MaxValue).ToTimeString();
            return Systems.Get<LocalizationSystem>().Text(ResetsInLocalizationKey.Key, timeString);
        }

        #region Listeners

        protected override void AddListeners()
        {
            base.AddListeners();
            if (Model.QuestType != QuestType.BaseQuest)
            {
                UpdatesManager.AddUpdate(UpdateResetTime, this);
            }
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            // Uses the same condition as AddListeners, so only an update that was registered is
            // removed.
            if (Model.QuestType != QuestType.BaseQuest)
            {
                UpdatesManager.RemoveUpdate(UpdateResetTime);
            }
        }

        #endregion
    }
}
