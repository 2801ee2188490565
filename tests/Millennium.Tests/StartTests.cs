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
					// The language is loaded from the shipped data once the asset bundles are initialized.
					GameStart.RunUntil(() => connected && Systems.Get<LocalizationSystem>().CurrentLanguage != null);
				}
				finally
				{
					EventsManager.RemoveListener(onConnected);
				}
				Assert.NotNull(Systems.Get<ISave>());
				Assert.NotNull(Systems.Get<AssetBundlesSystem>());
				Assert.NotNull(Systems.Get<LocalizationSystem>());

				// The scene's network system is the game's own; a command sent through it resolves
				// with the server's decoded answer.
				Assert.IsType<ElroRia.Millenium.Network.MillenniumNetworkSystem>(Systems.Get<ISendCommand>());
				bool? exists = null;
				Action<PELSALIA.Millennium.AccountExistsForDeviceIdEvent> onExists = e => exists = e.Exists;
				EventsManager.AddListener(onExists);
				try
				{
					IPromise sent = Systems.Get<ISendCommand>().SendCommand(new PELSALIA.Millennium.AccountExistsForDeviceIdCommand("device-" + start));
					GameStart.RunUntil(() => sent.State != Statuses.Pending);
					Assert.Equal(Statuses.Resolved, sent.State);
					Assert.False(exists);
				}
				finally
				{
					EventsManager.RemoveListener(onExists);
				}
				Engine.Reset();
			}
		}
	}

	/// <summary>
	/// Start's own set-up for the tests of every area (in a [Collection("Engine")] class): the
	/// server stand-in on a free local port, then the first scene from the shipped data with a
	/// save folder of the test's own, run frame by frame until the game has logged in.
	/// </summary>
	internal static class GameStart
	{
		/// <summary>The protobuf version of the client's settings (MillenniumSystem in Systems.prefab).</summary>
		internal const string ProtoVersion = "develop.1";

		internal static Server StartServer()
		{
			Server server = new Server(new GameServer.World(ProtoVersion));
			server.Start(0);
			return server;
		}

		/// <summary>
		/// Engine.Reset, Start.Program.SetUp against the server's port, then frames until the
		/// game's LoginSuccessEvent.
		/// </summary>
		internal static void StartAndLogIn(Server server, string saveFolder)
		{
			Engine.Reset();
			bool loggedIn = false;
			Action<LoginSuccessEvent> onLoggedIn = e => loggedIn = true;
			EventsManager.AddListener(onLoggedIn);
			try
			{
				Start.Program.SetUp(Start.Program.FindData(), saveFolder, server.Port);
				// Also waits for the asset bundles (the language loads after them): a load cut off by
				// the next Engine.Reset would leave the bundle manager's cache waiting for it.
				GameStart.RunUntil(() => loggedIn && Systems.Get<LocalizationSystem>().CurrentLanguage != null);
			}
			finally
			{
				EventsManager.RemoveListener(onLoggedIn);
			}
		}

		/// <summary>Runs engine frames until done() holds; fails the test after the timeout.</summary>
		internal static void RunUntil(Func<bool> done, double seconds = 10)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!done())
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(seconds), "timed out waiting");
				Engine.RunFrame(0.02f);
				Thread.Sleep(2);
			}
		}
	}
}
