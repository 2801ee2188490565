/*
 * Represents a running research as a client task, keyed by its server id and its research level
 * wod id. At construction the tree type is looked up from ResearchSystem, and so is the total time
 * when the given duration has no positive SecondsDuration. User actions such as speed-up, help,
 * cancel and time-skip do not change the task; each one sends an event or opens a screen. The
 * systems are fetched again on every property access.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.Hero;
using ElroRia.Millenium.Hero.Events;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millenium.Scripts.Tasks.Data;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.UnlockTree.Data;
using ElroRia.Millennium;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Millenium.Research;
using System.Collections.Generic;

namespace ElroRia.Millenium.Research.Data
{
	public class ResearchTask : Task, IAllianceHelpEligibleTask, ISpeedUpEligibleTask, IHardCurrencySkippableTask, IHeroXpGrantedTask, IPlayerStatsChangedTask
	{
	
		private long _id;
		private int _levelId;
		
		private UnlockTreeStructureType _treeType;
		
		public ResearchTask(long id, int levelId, TaskDuration taskDuration, bool canRequestHelp) : base(taskDuration)
		{
			_id = id;
			_levelId = levelId;
			
			_treeType = Systems.Get<ResearchSystem>().GetTreeStructureType(_levelId);

			IsRequestHelpAllowed = canRequestHelp;

			// A SecondsDuration of 0 takes the research's total time, truncated to int, while a
			// positive value such as 120 is kept unchanged.
			SecondsDuration = SecondsDuration > 0 ? SecondsDuration : (int)Systems.Get<ResearchSystem>().GetResearchTotalTime(_levelId);
		}
		
		private ResearchSystem _researchSystem { get { return Systems.Get<ResearchSystem>(); } }

		private MillenniumTaskSystem _taskSystem { get{ return Systems.Get<MillenniumTaskSystem>();} }

		private AllianceSystem _allianceSystem	{ get { return Systems.Get<AllianceSystem>(); } }
		
		public bool CanRequestHelp { get { return this.CanHelpBeRequested(); } }

		public bool HasRequestedHelp { get; set; }

		public bool IsRequestHelpAllowed { get; private set; }
		
		public UnlockTreeStructureType TreeType { get { return _treeType; } }


		public override long UniqueIdPerType { get { return _id; } }

		public override string Type { get { return "RESEARCH"; } }
		
		public override void UseConsumable(Dictionary<int,int> neededConsumables, bool useHardCurrency)
		{	
			// The flag is forwarded as PurchaseAndUse with UseHardCurrency set to false, which
			// keeps a consumable skip apart from HardCurrencySkip's direct currency request.
			var timeSkipRequestEvent = new ResearchTimeSkipRequestEvent
			{
				TaskId = UniqueIdPerType,
				Consumables = neededConsumables,
				PurchaseAndUse = useHardCurrency,
				UseHardCurrency = false
			};

			EventsManager.SendEvent(timeSkipRequestEvent);
		}

		public void HardCurrencySkip()
		{
			var timeSkipRequestEvent = new ResearchTimeSkipRequestEvent
			{
				TaskId = UniqueIdPerType,
				Consumables = null,
				PurchaseAndUse = false,
				UseHardCurrency = true
			};
			
			EventsManager.SendEvent(timeSkipRequestEvent);
		}

		public override int WodItemId { get { return _levelId; } }
		public override string Name { get { return _researchSystem.GetResearchName(_levelId); } }

		public override string SecondaryLabelText { get { return GetSecondaryLabelText(Name); } }

		//Do the speedup use the time skip quick skip 
		public void DoTaskSpeedupAction()
		{
			EventsManager.SendEvent(
					new OpenScreen().Set(
					_taskSystem.TimeSkipScreen.AssetName,
					new ConsumableUseTimeSkipScreenParameters().Set(this))
			);
		}


		//Send the request to help
		public void DoTaskHelpAction()
		{
			EventsManager.SendEvent(new SeekForAllianceHelpEvent().Set(_allianceSystem.AllianceId, _id));
		}
		
		
		public override void OnCancel()		{			
			EventsManager.SendEvent(new ResearchCancelRequestEvent().Set(UniqueIdPerType));
		}

		public double XpGranted
		{
			get
			{	
				// Without a HeroSystem the hero xp id cannot be resolved, so 0 is reported.
				if(Systems.Get<HeroSystem>()==null)
				{
					return 0;
				}
				
				// Searches the level's rewards for the hero xp id, and the result is 0 when no
				// reward matches.
				var heroExpReward = _researchSystem.GetResearchLevelsWod(WodItemId).Rewards.Find(temp => temp.Id == Systems.Get<HeroSystem>().Helper.HeroExpId);
				return heroExpReward != null ? heroExpReward.Quantity: 0;
			}
		}

	}
}
