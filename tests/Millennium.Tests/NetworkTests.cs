using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Com.Elroria.Millennium.Protobuf.Account;
using Core.Net;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.Scripts.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using GameServer;
using PELSALIA.Millennium;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Millennium.Tests
{
	/// <summary>
	/// The client's network core against the game-server stand-in on a free local port: the
	/// network system is built from a prefab whose server configuration names that port, runs in
	/// the engine's frame loop and sends the game's own commands.
	/// </summary>
	[Collection("Engine")]
	public class NetworkTests : IDisposable
	{
		/// <summary>
		/// The "N" format gives 32 hex digits with no dashes, so each instance gets its own folder;
		/// Dispose deletes it recursively.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "network-tests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// The field initializer starts the server before the constructor body runs, and Dispose
		/// stops it.
		/// </summary>
		private readonly Server _server = GameStart.StartServer();

		public NetworkTests()
		{
			Engine.Reset();
			// StartNetwork writes Servers.json and Network.prefab into this directory and loads
			// the prefab by the name "Network", so the directory has to exist first.
			Directory.CreateDirectory(Path.Combine(_folder, "Resources"));
			Engine.SetFolders(_folder, _folder, _folder);
			new GameObject("Updates").AddComponent<UpdatesSystem>();
		}

		public void Dispose()
		{
			Engine.Reset();
			_server.Stop();
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void CommandResolvesWithTheDecodedResponseAndAnErrorRejectsWithoutFurtherSteps()
		{
			// Registering device-1 lets the existence query answer true.
			_server.World.Register("device-1", null, "secret", "en", "US");
			// The 10-second limit leaves ample time, so a slow reply is not reported as a timeout.
			ISendCommand network = StartNetwork(_server.Port, 10f);

			bool? exists = null;
			Action<AccountExistsForDeviceIdEvent> onExists = e => exists = e.Exists;
			EventsManager.AddListener(onExists);
			try
			{
				IPromise found = network.SendCommand(new AccountExistsForDeviceIdCommand("device-1"));
				GameStart.RunUntil(() => found.State != Statuses.Pending);
				Assert.Equal(Statuses.Resolved, found.State);
				Assert.True(exists);
			}
			finally
			{
				EventsManager.RemoveListener(onExists);
			}

			// Not logged in on this connection: the server refuses the offers query.
			bool nextStep = false;
			Exception failure = null;
			IPromise refused = network.SendCommand(new OffersAvailableQueryCommand());
			// On rejection only the error callback runs, so nextStep staying false shows that no
			// further step was taken.
			refused.Then(() => nextStep = true, e => failure = e);
			GameStart.RunUntil(() => refused.State != Statuses.Pending);
			Assert.Equal(Statuses.Rejected, refused.State);
			Assert.IsType<CommandException>(failure);
			Assert.False(nextStep);
		}

		[Fact]
		public void NoticePushedByTheServerReachesItsRegisteredServerNotice()
		{
			MillenniumClientServerCommunication communication = new MillenniumClientServerCommunication();
			// Connects directly, without the prefab. The notice is registered before the
			// connection settles, so it is in place before any push can arrive.
			IPromise connected = communication.Initialize(new SocketService(), "127.0.0.1", _server.Port);
			communication.RegisterNotice(new LogoutUpdateServerNotice());
			GameStart.RunUntil(() => connected.State != Statuses.Pending);
			Assert.Equal(Statuses.Resolved, connected.State);
			// The server knows the connection once it has answered on it.
			IPromise echo = communication.SendCommand(new ElroRia.Millennium.Network.EchoCommand());
			GameStart.RunUntil(() => echo.State != Statuses.Pending);

			ServerLogoutUpdateNoticeEvent received = null;
			Action<ServerLogoutUpdateNoticeEvent> onLogout = e => received = e;
			EventsManager.AddListener(onLogout);
			try
			{
				// Sends the notice bytes under id 205 to each connection the server knows.
				_server.PushToAll(205, new LogoutUpdateNotice().ToBytes());
				GameStart.RunUntil(() => received != null);
				Assert.Equal(ServerLogoutUpdateNoticeEvent.LogoutReason.LoggedInOnAnotherDevice, received.Reason);
			}
			finally
			{
				EventsManager.RemoveListener(onLogout);
				communication.Terminate();
			}
		}

		[Fact]
		public void CommandWithoutAnswerTimesOut()
		{
			// Port 0 lets the operating system pick a free port. The listener completes TCP
			// connects but never replies, so the echo can only time out.
			TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
			silent.Start();
			try
			{
				// A 0.3-second limit keeps the timeout test short.
				ISendCommand network = StartNetwork(((IPEndPoint)silent.LocalEndpoint).Port, 0.3f);

				CommandTimedOutEvent timedOut = null;
				Action<CommandTimedOutEvent> onTimeOut = e => timedOut = e;
				EventsManager.AddListener(onTimeOut);
				try
				{
					IPromise echo = network.SendCommand(new ElroRia.Millennium.Network.EchoCommand());
					GameStart.RunUntil(() => echo.State != Statuses.Pending);
					Assert.Equal(Statuses.Rejected, echo.State);
					Assert.NotNull(timedOut);
					Assert.Equal((int)Com.Elroria.Millennium.Protobuf.GameCommands.Echo, timedOut.CommandId);
				}
				finally
				{
					EventsManager.RemoveListener(onTimeOut);
				}
			}
			finally
			{
				silent.Stop();
			}
		}

		/// <summary>
		/// The network system as the scene holds it: a prefab with its server configuration asset,
		/// awoken like a system, connected once the modules are ready.
		/// </summary>
		private ISendCommand StartNetwork(int port, float timeOut)
		{
			string resources = Path.Combine(_folder, "Resources");
			File.WriteAllText(Path.Combine(resources, "Servers.json"),
				"{\"NetworkConfigurations\":[{\"ServerName\":\"local\",\"Host\":\"127.0.0.1\",\"Port\":" + port + "}]}");
			// MaxSecondsTimeOut is written with the invariant culture, so 0.3f becomes "0.3" and
			// not "0,3" under comma-decimal cultures, which would break the JSON. "@Servers"
			// refers to the configuration file written just above.
			File.WriteAllText(Path.Combine(resources, "Network.prefab"),
				"{\"name\":\"Network\",\"components\":[{\"type\":\"ElroRia.Moonshots.CoreNetwork.CoreNetworkSystem\",\"fields\":" +
				"{\"_networkServerConfigurations\":\"@Servers\",\"MaxSecondsTimeOut\":" + timeOut.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}}]}");

			CoreNetworkSystem network = Object.Instantiate(Resources.Load<GameObject>("Network")).GetComponent<CoreNetworkSystem>();
			bool connected = false;
			Action<ConnectionSucceedEvent> onConnected = e => connected = true;
			EventsManager.AddListener(onConnected);
			try
			{
				// The listener is added before the system is awoken, so a connection event raised
				// during these calls is still caught.
				network.AwakeSystem();
				network.PostAwakeSystem();
				GameStart.RunUntil(() => connected);
			}
			finally
			{
				EventsManager.RemoveListener(onConnected);
			}
			return network;
		}
	}
}
