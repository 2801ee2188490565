/*
 * Draws the daily quest banner with five slots: chest image, title, reset timer, collect button
 * and info button. InitializeData spawns them all at once with their existing parameters. This
 * class sets no collect action, data or listeners of its own.
 */
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Millenium.Quest.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class DailyQuestBanner : Widget<WidgetParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Chest;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;

        [SerializeField, SlotConstrain(typeof(QuestResetTimer))]
        protected QuestResetTimerSlotContent ResetTimer;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent CollectButton;

		[SerializeField, SlotConstrain(typeof(InformationButton))]
        protected InformationButtonSlotContent InfoButton;

        protected override IPromise InitializeData()
        {
            // Nothing here changes the parameters, so each slot spawns with whatever its
            // parameters already hold.
            return Promise.All(
                SpawnContentInLayout(Chest, Chest.Parameters),
                SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(ResetTimer, ResetTimer.Parameters),
                SpawnContentInLayout(CollectButton, CollectButton.Parameters),
		        SpawnContentInLayout(InfoButton, InfoButton.Parameters));
        }
    }
}
