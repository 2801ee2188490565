/*
 * Fills the leader card of a battle result with the player's name, power, icon, background and a
 * text link to the base location, then spawns those six slots. It also adds the hero panel and up
 * to three boost lists when the model's Has flags allow, and each of these receives the same
 * background colour. All spawns run concurrently, and the returned promise resolves when every one
 * of them has.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.TextLink;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.Mail.Widgets
{
	public sealed class MailBattleResultsLeaderWidget : Widget<MailBattleResultsDetailsParameters>
	{
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent PlayerName;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent PlayerBaseLocation;
		[SerializeField, SlotConstrain(typeof(ImageWidget))] private ImageSlotContent PlayerIcon;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent PlayerPowerHeader;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent PlayerPowerAmount;
		[SerializeField, SlotConstrain(typeof(MailBattleResultsHeroInfoWidget))] private MailBattleResultsDetailsSlotContent HeroInfo;
		[SerializeField, SlotConstrain(typeof(MailBattleResultsBoostsListWidget))] private MailBattleResultsBoostsListSlotContent HeroBoosts;
		[SerializeField, SlotConstrain(typeof(MailBattleResultsBoostsListWidget))] private MailBattleResultsBoostsListSlotContent HeroEquipmentBoosts;
		/// <summary>
		/// FormerlySerializedAs lets Unity load values saved under the older field name, so
		/// existing assets keep their assigned slot after the rename.
		/// </summary>
		[SerializeField, FormerlySerializedAs("ResourchBoosts"), SlotConstrain(typeof(MailBattleResultsBoostsListWidget))] private MailBattleResultsBoostsListSlotContent ResearchBoosts;
		[SerializeField, SlotConstrain(typeof(ImageWidget))] private ImageSlotContent Background;

		protected override IPromise InitializeData()
		{
			PlayerName.Parameters.Text = Model.LeaderData.PlayerName;
			PlayerPowerAmount.Parameters.Text = Systems.Get<LocalizationSystem>().Number(Model.LeaderData.PowerAmount);
			Background.Parameters.Color = Model.BackgroundColor;
			PlayerIcon.Parameters.SpriteId = Model.LeaderData.PlayerIconSpriteId;
			// The base location becomes link text through TextLinkSystem instead of plain text.
			PlayerBaseLocation.Parameters.Text = Systems.Get<TextLinkSystem>().CreateTextLink(Model.LeaderData.Report.BaseLocation);

			// SpawnContentInLayout runs immediately here, so these six spawns are already under
			// way before any optional ones are added, and no order among them is guaranteed.
			List<IPromise> promises = new List<IPromise>()
			{
				SpawnContentInLayout(PlayerName, PlayerName.Parameters),
				SpawnContentInLayout(PlayerBaseLocation, PlayerBaseLocation.Parameters),
				SpawnContentInLayout(PlayerIcon, PlayerIcon.Parameters),
				SpawnContentInLayout(PlayerPowerHeader, PlayerPowerHeader.Parameters),
				SpawnContentInLayout(Background, Background.Parameters),
				SpawnContentInLayout(PlayerPowerAmount, PlayerPowerAmount.Parameters)
			};

			// When HasHero is false, the hero slot's parameters are left untouched and it is not
			// spawned; the same pattern applies to each boost section below.
			if (Model.HasHero)
			{
				HeroInfo.Parameters.BackgroundColor = Model.BackgroundColor;
				HeroInfo.Parameters.Details = Model.Details;

				promises.Add(SpawnContentInLayout(HeroInfo, HeroInfo.Parameters));
			}

			if (Model.HasHeroBoosts)
			{
				// Only the entries and colour are set; the header localization key stays as
				// serialized on the slot.
				HeroBoosts.Parameters.Entries = Model.HeroBoosts;
				HeroBoosts.Parameters.BackgroundColor = Model.BackgroundColor;

				promises.Add(SpawnContentInLayout(HeroBoosts, HeroBoosts.Parameters));
			}

			if (Model.HasHeroEquipmentBoosts)
			{
				HeroEquipmentBoosts.Parameters.Entries = Model.HeroEquipmentBoosts;
				HeroEquipmentBoosts.Parameters.BackgroundColor = Model.BackgroundColor;

				promises.Add(SpawnContentInLayout(HeroEquipmentBoosts, HeroEquipmentBoosts.Parameters));
			}

			if (Model.HasResearchBoosts)
			{
				ResearchBoosts.Parameters.Entries = Model.ResearchBoosts;
				ResearchBoosts.Parameters.BackgroundColor = Model.BackgroundColor;

				promises.Add(SpawnContentInLayout(ResearchBoosts, ResearchBoosts.Parameters));
			}

			// The list holds six to ten promises, depending on how many optional sections were
			// added.
			return Promise.All(promises);
		}
	}
}
