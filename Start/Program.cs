// The host's part of the engine for the first scene: sets the app's folders, builds the scene
// (the Systems object with its systems, then the scenes loader, from the data files in Data/),
// runs the frame loop and passes each typed line to the game's debug console.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using ElroRia.Millenium.Balancing;
using ElroRia.Moonshots.CoreNetwork;
using Systems = ElroRia.Moonshots.Shared.Systems;
using Opencoding.CommandHandlerSystem;
using PELSALIA.Millennium;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Start
{
	public static class Program
	{
		const float FrameTime = 1f / 30f;

		/// <summary>dotnet run --project Start -- [--port N] [--data DIR] [--save DIR]</summary>
		public static int Main(string[] args)
		{
			int port = 7777;
			string data = FindData();
			string save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Millennium");
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port" && int.TryParse(args[i + 1], out int p))
					port = p;
				else if (args[i] == "--data")
					data = args[i + 1];
				else if (args[i] == "--save")
					save = args[i + 1];
				else
				{
					Console.Error.WriteLine("usage: Start [--port N] [--data DIR] [--save DIR]");
					return 1;
				}
			}

			SetUp(data, save, port);

			var lines = new BlockingCollection<string>();
			var input = new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
					lines.Add(line);
				lines.CompleteAdding();
			}) { IsBackground = true };
			input.Start();
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; Application.Quit(); };

			while (!Engine.QuitRequested)
			{
				Engine.RunFrame(FrameTime);
				while (lines.TryTake(out string line))
				{
					if (line.Trim().Length == 0)
						continue;
					CommandHandlers.Execute(line, out string message);
					if (!string.IsNullOrEmpty(message))
						Console.WriteLine(message);
				}
				Thread.Sleep((int)(FrameTime * 1000));
			}
			Engine.Quit();
			return 0;
		}

		/// <summary>
		/// The engine's start with the first scene: the app's folders (data, saved files, and the
		/// asset bundles under data/StreamingAssets), the scene registered as build index 0 and
		/// loaded. The server's port replaces the one of the server configuration asset, and the
		/// next port the one of the gateway's address.
		/// </summary>
		public static void SetUp(string dataFolder, string saveFolder, int port)
		{
			dataFolder = Path.GetFullPath(dataFolder);
			Directory.CreateDirectory(saveFolder);
			Engine.SetFolders(dataFolder, Path.GetFullPath(saveFolder), Path.Combine(dataFolder, "StreamingAssets"));
			// The app's identifier (its store package name), from the player settings.
			using (var settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(dataFolder, "PlayerSettings.json"))))
				Engine.Identifier = settings.RootElement.GetProperty("applicationIdentifier").GetString();
			Engine.RegisterScene("Start", () =>
			{
				var servers = Resources.Load<NetworkServerConfigurations>("Servers");
				foreach (var server in servers.NetworkConfigurations)
					server.Port = port;
				// The gateway's setting likewise: the server program starts it on the next port.
				var gateway = Resources.Load<GameObject>("Systems").GetComponentInChildren<GatewaySystem>(true);
				var gatewayUrl = typeof(GatewaySystem).GetField("_gateWayUrl", BindingFlags.NonPublic | BindingFlags.Instance);
				gatewayUrl.SetValue(gateway, new UriBuilder((string)gatewayUrl.GetValue(gateway)) { Port = port + 1 }.Uri.GetLeftPart(UriPartial.Authority));
				Object.Instantiate(Resources.Load<GameObject>("Systems")).name = "Systems";
				// The loader starts once the asset bundles and the balancing are ready, as the unshipped
				// scenes it loads besides the HUD's would have made it wait.
				Action startLoader = () => Object.Instantiate(Resources.Load<GameObject>("ScenesLoader")).name = "ScenesLoader";
				Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(startLoader);
			});
			SceneManager.LoadScene(0);
		}

		/// <summary>Data/ of the checkout the program runs from.</summary>
		public static string FindData()
		{
			for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
				if (Directory.Exists(Path.Combine(dir.FullName, "Data", "Resources")))
					return Path.Combine(dir.FullName, "Data");
			return "Data";
		}
	}
}
