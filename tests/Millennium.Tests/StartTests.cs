using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Network;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using GameServer;
using Opencoding.CommandHandlerSystem;
using PELSALIA.Millennium;
using UnityEngine;
using Xunit;

namespace Millennium.Tests
{
	/// <summary>
	/// Start's own set-up with the shipped data files, against the game-server stand-in on a free
	/// local port: a first start registers the device, the next one logs in with the saved token.
	/// </summary>
	[Collection("Engine")]
	public class StartTests : IDisposable
	{
		private readonly string _save = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));
		private readonly Server _server = GameStart.StartServer();

		public StartTests()
		{
			Engine.Reset();
		}

		public void Dispose()
		{
			Engine.Reset();
			_server.Stop();
			if (Directory.Exists(_save))
				Directory.Delete(_save, true);
		}

		[Fact]
		public void FirstStartRegistersTheDevice_TheNextStartLogsInWithTheSavedToken()
		{
			GameStart.FirstStart(_server, _save);
			GameServer.PlayerState player = _server.World.Find(Systems.Get<AccountSystem>().PlayerId);
			Assert.False(string.IsNullOrEmpty(player.DeviceId));
			Assert.Equal(player.Name, Systems.Get<AccountSystem>().PlayerName);
			Assert.IsType<MillenniumNetworkSystem>(Systems.Get<ISendCommand>());

			player.Stats[10] = 1234;
			GameStart.StartAndLogIn(_server, _save);
			var account = Systems.Get<AccountSystem>();
			Assert.Equal(player.Id, account.PlayerId);
			Assert.Equal(player.AuthenticationToken, account.SessionAuthToken);
			// After the login the network handlers run: the language handler tells the server the
			// client's language, the profile handler queries the player's stats.
			var metal = Systems.Get<MillenniumStatsSystem>().Resources.Find(r => r.PossessedStat.Id == 10);
			GameStart.RunUntil(() => player.Language == "en" && metal.CurrentValue == 1234);
		}

		[Fact]
		public void TheGamesBundleSystemOpensTheBundlesInTheDevicesVariant_AndTheConsoleClearsTheirCache()
		{
			GameStart.StartAndLogIn(_server, _save);
			Assert.Equal(new[] { "sd" }, AssetBundleManager.ActiveVariants);
			bool hd = true;
			Assert.True(Systems.Get<ISave>().Load("SETTING_HDSetting", ref hd) && !hd);
			Assert.True(CommandHandlers.Execute("ClearCache", out string message), message);
		}

		[Fact]
		public void AgainstAServerOfAnotherProtobufVersion_TheVersionCheckThrowsUntilBypassVersionCheck()
		{
			Server old = new Server(new GameServer.World("0.0.1-old", 1, System.Security.Cryptography.RandomNumberGenerator.GetInt32(10, 1000) * 10000L));
			old.Start(0);
			int mismatches = 0;
			Application.LogCallback onLog = (condition, stackTrace, type) => mismatches += condition.StartsWith(nameof(ClientServerMissmatchException)) ? 1 : 0;
			Application.logMessageReceived += onLog;
			try
			{
				GameStart.StartAndLogIn(old, _save);
				Assert.Equal(2, mismatches);
				Assert.True(CommandHandlers.Execute("BypassVersionCheck", out string _));
				Engine.Quit();
				GameStart.StartAndLogIn(old, _save);
				Assert.Equal(2, mismatches);
			}
			finally
			{
				Application.logMessageReceived -= onLog;
				old.Stop();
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

		internal static Server StartServer(int regionId = 1)
		{
			// Its ids from a base of its own: the chat server's accounts and its rooms, with their lines, are shared by every
			// server on the machine and kept from run to run, so an alliance's room must be new (ids stay within an int).
			GameServer.World world = new GameServer.World(ProtoVersion, regionId, System.Security.Cryptography.RandomNumberGenerator.GetInt32(10, 200000) * 10000L);
			// The server's consumables come from the client's data, as its Program loads them.
			world.LoadConsumables(Path.Combine(Start.Program.FindData(), "Resources"));
			Server server = new Server(world);
			server.Start(0);
			return server;
		}

		/// <summary>
		/// A first start of the game on a new device: it registers and the player accepts the data
		/// consent the server asks for. The tutorial scene is not shipped, so the game's own FteSkip
		/// console command passes it, and the app closes (its save is written).
		/// </summary>
		internal static void FirstStart(Server server, string saveFolder)
		{
			Restart();
			Start.Program.SetUp(Start.Program.FindData(), saveFolder, server.Port);
			// The start loads every data file, which takes longer than the other steps on a loaded machine.
			RunUntil(() => !string.IsNullOrEmpty(Systems.Get<AccountSystem>().PlayerName) && BalancingLoaded() && Shown<PlayerGDPRDialog>() != null, 30);
			Press(Shown<PlayerGDPRDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			RunUntil(() => server.World.Find(Systems.Get<AccountSystem>().PlayerId).DataConsentGiven);
			CommandHandlers.Execute("FteSkip", out string _);
			Engine.Quit();
		}

		/// <summary>
		/// Start.Program.SetUp against the server's port (after a first start if the save folder
		/// is new), then frames until the game's LoginSuccessEvent.
		/// </summary>
		internal static void StartAndLogIn(Server server, string saveFolder)
		{
			if (!Directory.Exists(saveFolder) || Directory.GetFiles(saveFolder).Length == 0)
				FirstStart(server, saveFolder);
			Restart();
			bool loggedIn = false;
			Action<LoginSuccessEvent> onLoggedIn = e => loggedIn = true;
			EventsManager.AddListener(onLoggedIn);
			try
			{
				Start.Program.SetUp(Start.Program.FindData(), saveFolder, server.Port);
				// Also waits for the asset bundles (the balancing loads after them): a load cut off by
				// the next Engine.Reset would leave the bundle manager's cache waiting for it. As the first start, it loads every data file.
				RunUntil(() => loggedIn && BalancingLoaded(), 30);
			}
			finally
			{
				EventsManager.RemoveListener(onLoggedIn);
			}
		}

		/// <summary>The player logged in on another device: its own connection to the server, the login answered.</summary>
		internal static System.Net.Sockets.TcpClient LogInOnAnotherDevice(Server server, PlayerState player)
		{
			var device = new System.Net.Sockets.TcpClient("127.0.0.1", server.Port);
			new ElroRia.Millenium.Network.Commands.LoginCommand(player.Id, null, null, player.AuthenticationToken).GetBinaryCommand().WriteTo(device.GetStream());
			Core.Net.BinaryServerCommand.ReadFrom(device.GetStream());
			return device;
		}

		/// <summary>A new process: the engine's world, the bundle manager's static cache, the scene loader's scenes loading and the updates start empty.</summary>
		internal static void Restart()
		{
			Engine.Reset();
			foreach (var field in typeof(AssetBundleManager).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
			{
				if (field.GetValue(null) is System.Collections.IDictionary loaded)
					loaded.Clear();
			}
			// The loader's after-login scenes still loading when the last run stopped, and the updates its objects added.
			foreach (Type type in new[] { typeof(ElroRia.Moonshots.Millenium.GameFlow.ScenesLoader), typeof(UpdatesManager) })
			{
				foreach (var field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
				{
					if (field.GetValue(null) is System.Collections.IList loading)
						loading.Clear();
				}
			}
		}

		internal static bool BalancingLoaded() => Systems.Get<MillenniumBalancingSystem>().Config != null;

		/// <summary>Does act, then runs frames until the game sent a T; returns it (null for a bare T).</summary>
		internal static T RunUntilEvent<T>(Action act) where T : IGameEvent
		{
			bool sent = false;
			T last = default(T);
			Action<T> onEvent = e => { sent = true; last = e; };
			EventsManager.AddListener(onEvent);
			try
			{
				act();
				RunUntil(() => sent);
				return last;
			}
			finally
			{
				EventsManager.RemoveListener(onEvent);
			}
		}

		/// <summary>The widget of type T once it has initialized, else null.</summary>
		internal static T Shown<T>() where T : Widget
		{
			T widget = UnityEngine.Object.FindObjectOfType<T>();
			return widget != null && widget.IsInitialized ? widget : null;
		}

		/// <summary>Presses a button widget's button, as the player's tap does.</summary>
		internal static void Press(Widget button) => button.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();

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
