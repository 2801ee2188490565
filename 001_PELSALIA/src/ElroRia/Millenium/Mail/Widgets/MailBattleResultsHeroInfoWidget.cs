/*
 * Shows the hero panel of a battle result. It formats the hero's name, level and gained XP from
 * the leader data, applies the background colour supplied in the model, and spawns all seven slots
 * concurrently. The title and header labels spawn with their serialized parameters unchanged.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
	public sealed class MailBattleResultsHeroInfoWidget : Widget<MailBattleResultsDetailsParameters>
	{
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent Title;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent HeroName;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent HeroLevelHeader;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent HeroLevelValue;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent HeroGainedXpHeader;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent HeroGainedXpAmount;
		[SerializeField, SlotConstrain(typeof(ImageWidget))] private ImageSlotContent Background;

		protected override IPromise InitializeData()
		{
			HeroName.Parameters.Text = Model.LeaderData.HeroName;
			// Level and XP are formatted through LocalizationSystem.Number rather than ToString.
			HeroLevelValue.Parameters.Text = Systems.Get<LocalizationSystem>().Number(Model.LeaderData.HeroLevel);
			HeroGainedXpAmount.Parameters.Text = Systems.Get<LocalizationSystem>().Number(Model.LeaderData.GainedXp);

			// The colour comes from the model, which the leader widget sets to its own background
			// colour so both panels match.
			Background.Parameters.Color = Model.BackgroundColor;

			return Promise.All(new IPromise[]{
				SpawnContentInLayout(Title, Title.Parameters),
				SpawnContentInLayout(Background, Background.Parameters),
				SpawnContentInLayout(HeroName, HeroName.Parameters),
				SpawnContentInLayout(HeroLevelHeader, HeroLevelHeader.Parameters),
				SpawnContentInLayout(HeroLevelValue, HeroLevelValue.Parameters),
				SpawnContentInLayout(HeroGainedXpHeader, HeroGainedXpHeader.Parameters),
				SpawnContentInLayout(HeroGainedXpAmount, HeroGainedXpAmount.Parameters)
			});
		}
	}
}
