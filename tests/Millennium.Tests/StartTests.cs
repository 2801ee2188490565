using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using GameServer;
using UnityEngine;
using Xunit;

namespace Millennium.Tests
{
	/// <summary>
	/// Start's own set-up with the shipped data files, against the game-server stand-in on a free
	/// local port: the first scene's systems come up and connect to the port given, on a first
	/// start and on a second one with the saved state of the first.
	/// </summary>
	[Collection("Engine")]
	public class StartTests : IDisposable
	{
		private readonly string _save = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));
		private readonly Server _server = new Server(new GameServer.World("develop.1"));

		public StartTests()
		{
			Engine.Reset();
			_server.Start(0);
		}

		public void Dispose()
		{
			Engine.Reset();
			_server.Stop();
			if (Directory.Exists(_save))
				Directory.Delete(_save, true);
		}

		[Fact]
		public void FirstAndSecondStartBringUpTheSystemsAndConnectToTheServerOfTheirPort()
		{
			for (int start = 0; start < 2; start++)
			{
				bool connected = false;
				Action<ConnectionSucceedEvent> onConnected = e => connected = true;
				EventsManager.AddListener(onConnected);
				try
				{
					Start.Program.SetUp(Start.Program.FindData(), _save, _server.Port);
					RunUntil(() => connected);
				}
				finally
				{
					EventsManager.RemoveListener(onConnected);
				}
				Assert.NotNull(Systems.Get<ISave>());
				Assert.NotNull(Systems.Get<AssetBundlesSystem>());
				Assert.NotNull(Systems.Get<LocalizationSystem>());
				Engine.Reset();
			}
		}

		private static void RunUntil(Func<bool> done)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!done())
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "timed out waiting");
				Engine.RunFrame(0.02f);
				Thread.Sleep(2);
			}
		}
	}
}
