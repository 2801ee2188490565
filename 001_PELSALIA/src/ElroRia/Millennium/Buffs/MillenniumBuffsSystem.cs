using System;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;

namespace ElroRia.Millennium.Buffs
{
	/// <summary>
	/// The game's buffs: the server's active buffs, the peace shield's expiry and the beginner's
	/// boost, which lasts while the player's base level is at most the helper's newbie level.
	/// </summary>
	public class MillenniumBuffsSystem : BuffsSystem
	{
		public MillenniumBuffsSystemHelper Helper { get; private set; }

		public DateTime ShieldExpirationTime { get; private set; }

		private bool _hasBeginnersBoost;

		public override void AwakeSystem()
		{
			base.AwakeSystem();
			this.Listeners()
				.Add<StatsUpdatedEvent>(OnStatsUpdatedEvent)
				.Add<ServerUpdatedShieldDurationEvent>(OnServerUpdatedShieldDurationEvent);
		}

		public void SetHelper(MillenniumBuffsSystemHelper helper)
		{
			Helper = helper;
		}

		public bool HasBeginnersBoost()
		{
			if (Helper == null)
			{
				return false;
			}

			IValueStat baseLevelStat = Systems.Get<StatsSystem>().GetStatById(Helper.BaseLevelStatWodId.Id);
			return baseLevelStat != null && baseLevelStat.Value <= Helper.MaxNewbieBaseLevel;
		}

		/// <summary>
		/// The active, unexpired buff with the given id, or null.
		/// </summary>
		public IActiveBuff GetActiveBuffById(int wodId)
		{
			for (int i = 0; i < ActiveBuffs.Count; i++)
			{
				if (ActiveBuffs[i].WodId == wodId && !ActiveBuffs[i].IsExpired)
				{
					return ActiveBuffs[i];
				}
			}

			return null;
		}

		public bool IsBuffActive(int wodId)
		{
			return GetActiveBuffById(wodId) != null;
		}

		/// <summary>
		/// The active timed buff that boosts buildings of the given production type, or null.
		/// </summary>
		public IActiveBuff GetActiveTimeBuffByProductionType(string productionType)
		{
			ConsumableTimeBuffHandler timeBuffHandler = Systems.Get<ConsumablesSystem>().GetHandler<ConsumableTimeBuffHandler>();
			for (int i = 0; i < ActiveBuffs.Count; i++)
			{
				TimedBuffWod timedBuff = timeBuffHandler.GetTimedBuffById(ActiveBuffs[i].WodId);
				if (timedBuff != null && timedBuff.ProductionType == productionType && !ActiveBuffs[i].IsExpired)
				{
					return ActiveBuffs[i];
				}
			}

			return null;
		}

		/// <summary>
		/// The boost the game constant gives, scaled by the helper's multiplier for display.
		/// </summary>
		public double GetNewbieBoostValue(int gameConstantWodId)
		{
			return Systems.Get<MillenniumStatsSystem>().StatsMetadata.GetGameConstantValueStat(gameConstantWodId).Value * Helper.NewbieBoostMultiplier;
		}

		public void OpenBoostScreen()
		{
			EventsManager.SendEvent(new OpenScreen().Set(Helper.BoostScreenAsset.AssetName, new ScreenParameters()));
		}

		public void OpenNewbieDialog(int gameConstantWodId)
		{
			EventsManager.SendEvent(new OpenDialog().Set(Helper.NewbieDialogAsset.AssetName, new BoostScreenNewbieEntryParameters().Set(gameConstantWodId)));
		}

		/// <summary>
		/// Building to a level past the newbie level ends the beginner's boost, so the player is
		/// asked first; otherwise the action runs at once.
		/// </summary>
		public void ShowNewbieExpirationWarningDialog(int buildingId, Action affirmative, Action negative)
		{
			if (HasBeginnersBoost() && Systems.Get<BuildingSystem>().GetLevel(buildingId) > Helper.MaxNewbieBaseLevel)
			{
				EventsManager.SendEvent(new OpenDialog().Set(Helper.WarningDialogAsset.AssetName, Helper.NewbieExpirationWarningParameters.SetButtonActions(affirmative, negative)));
			}
			else
			{
				affirmative();
			}
		}

		private void OnStatsUpdatedEvent(StatsUpdatedEvent eventData)
		{
			bool hasBeginnersBoost = HasBeginnersBoost();
			if (hasBeginnersBoost != _hasBeginnersBoost)
			{
				_hasBeginnersBoost = hasBeginnersBoost;
				if (hasBeginnersBoost)
				{
					EventsManager.SendEvent<BeginnersBoostActivatedEvent>();
				}
				else
				{
					EventsManager.SendEvent<BeginnersBoostDeactivatedEvent>();
				}
			}
		}

		private void OnServerUpdatedShieldDurationEvent(ServerUpdatedShieldDurationEvent eventData)
		{
			ShieldExpirationTime = DateTime.Now.AddSeconds(eventData.ShieldDurationSeconds);
		}
	}
}
