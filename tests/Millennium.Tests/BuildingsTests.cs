using System;
using System.IO;
using ElroRia.Millenium.UnlockTree.Data;
using ElroRia.Moonshots.Shared;
using GameServer;
using UnityEngine;
using Xunit;

namespace Millennium.Tests
{
	/// <summary>
	/// Buildings, research and their trees as Start brings them up from the shipped data, against
	/// the game-server stand-in on a free local port.
	/// </summary>
	[Collection("Engine")]
	public class BuildingsTests : IDisposable
	{
		private readonly string _save = Path.Combine(Path.GetTempPath(), "buildings-tests-" + Guid.NewGuid().ToString("N"));
		private readonly Server _server = GameStart.StartServer();

		public void Dispose()
		{
			Engine.Reset();
			_server.Stop();
			if (Directory.Exists(_save))
				Directory.Delete(_save, true);
		}

		[Fact]
		public void ResearchTreeIsBuiltFromTheShippedResearchData()
		{
			Engine.Reset();
			Start.Program.SetUp(Start.Program.FindData(), _save, _server.Port);
			GameStart.RunUntil(() => Systems.Get<UnlockTreeSystem>() != null);

			UnlockTreeStructure economy = Systems.Get<UnlockTreeSystem>().TreeStructures[UnlockTreeStructureType.economytreeresearch];
			Assert.Equal(2, economy.SkillLeaves.Count);
			Assert.Equal(2, economy.Rows);
			UnlockTreeLeaf refining = economy.SkillLeaves[4002];
			Assert.Equal(1, refining.Coordinate.X);
			Assert.Equal(1, refining.Coordinate.Y);
			UnlockTreeRequirementLine line = Assert.Single(refining.RequirementLines);
			Assert.Same(line, economy.TreeLines[4901]);
			Assert.Equal(3, line.LineCoordinateList.Count);
			Assert.Empty(economy.SkillLeaves[4001].RequirementLines);
		}
	}
}
