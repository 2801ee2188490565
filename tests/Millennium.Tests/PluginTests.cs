using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.Research.Events;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Behaviors.Actions;
using UnityEngine;
using Xunit;
using Sequence = BehaviorDesigner.Runtime.Tasks.Sequence;

namespace Millennium.Tests
{
	[Collection("Engine")]
	public class PluginTests : IDisposable
	{
		public PluginTests()
		{
			Engine.Reset();
		}

		public void Dispose()
		{
			Engine.Reset();
		}

		/// <summary>
		/// A guide-like tree of the game's own tasks: it waits (Running) until the research start
		/// it listens for arrives, then marks the guide successful; a start for other research
		/// fails the tree.
		/// </summary>
		[Fact]
		public void GuideTree_WaitsForTheResearchStart_ThenSucceeds()
		{
			var manager = new GameObject("BehaviorManager").AddComponent<BehaviorManager>();
			manager.UpdateInterval = UpdateIntervalType.Manual;
			var tree = new GameObject("Guide").AddComponent<BehaviorTree>();
			tree.enabled = false;
			tree.ResetValuesOnRestart = false;
			var completed = new SharedBool();
			tree.RootTask = new Sequence
			{
				Children =
				{
					new WaitUntilResearchStartEventTask { InputResearchCharacteristicWodId = 4242 },
					new GuideCompletedSuccessfuly { OutputGuideHasCompletedSuccessfully = completed }
				}
			};

			tree.enabled = true;
			manager.Tick();
			manager.Tick();
			Assert.Equal(TaskStatus.Running, tree.ExecutionStatus);
			Assert.False(completed.Value);

			EventsManager.SendEvent(new ResearchStartRequestEvent { CharacteristicId = 4242 });
			manager.Tick();
			Assert.Equal(TaskStatus.Success, tree.ExecutionStatus);
			Assert.True(completed.Value);

			completed.Value = false;
			tree.enabled = false;
			tree.enabled = true;
			manager.Tick();
			EventsManager.SendEvent(new ResearchStartRequestEvent { CharacteristicId = 7 });
			manager.Tick();
			Assert.Equal(TaskStatus.Failure, tree.ExecutionStatus);
			Assert.False(completed.Value);
		}

		/// <summary>
		/// A typed line reaches a name-list cheat registered the game's way: the count is
		/// converted to int and the quoted name is looked up by its simplified form. A line with
		/// the name missing or an extra argument is refused and the handler is not called.
		/// </summary>
		[Fact]
		public void ConsoleLine_ReachesTheGamesCheat_AndAWrongArgumentCountIsRefused()
		{
			var units = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
			{
				{ "HeavyTrooper", 1011 },
				{ "Scout", 1012 }
			};
			var calls = new List<(int count, int unitId)>();
			CheatsHelper.AddNameListCheat<int>("PluginTestsAddUnits", "Add unit amount",
				(count, args) => calls.Add((count, CheatsHelper.GetId(units, args))), units);

			Assert.True(CommandHandlers.Execute("PluginTestsAddUnits 25 \"Heavy Trooper\"", out _));
			Assert.Equal(new[] { (25, 1011) }, calls);

			Assert.False(CommandHandlers.Execute("PluginTestsAddUnits 25", out string message));
			Assert.Contains("argument", message);
			Assert.False(CommandHandlers.Execute("PluginTestsAddUnits 25 Scout Scout", out message));
			Assert.False(CommandHandlers.Execute("PluginTestsAddUnits many Scout", out message));
			Assert.Single(calls);
		}
	}
}
