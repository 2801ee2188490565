using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Com.Elroria.Millennium.Protobuf.Account;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Network.Commands;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using ElroRia.Millenium.Scripts.WorldMap.Events;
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
	/// The world map's commands, sent by the game's network system to the game-server stand-in on
	/// a free local port, as a logged-in player: the map around the base, the objects by id, the
	/// player's marches moving with the server's clock, and the refusals.
	/// </summary>
	[Collection("Engine")]
	public class WorldMapTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "worldmap-tests-" + Guid.NewGuid().ToString("N"));
		private readonly Server _server = new Server(new GameServer.World("develop.1"));
		private DateTime _now = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);
		private ISendCommand _network;
		private PlayerState _player;

		public WorldMapTests()
		{
			Engine.Reset();
			Directory.CreateDirectory(Path.Combine(_folder, "Resources"));
			Engine.SetFolders(_folder, _folder, _folder);
			new GameObject("Updates").AddComponent<UpdatesSystem>();
			_server.World.Clock = () => _now;
			_server.Start(0);
			_player = _server.World.Register("device-1", null, "secret", "en", "US");
			_network = StartNetwork(_server.Port);
			Assert.Equal(Statuses.Resolved, Send(new ChatTests.TokenLogin(_player.Id, _player.AuthenticationToken)).State);
		}

		public void Dispose()
		{
			Engine.Reset();
			_server.Stop();
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void TheSegmentAroundTheBaseHoldsTheBaseWithItsOwnerAndTheBaseIsFoundById()
		{
			ServerRegionSegmentUpdatedEvent segment = null;
			ServerPlayersUpdateEvent players = null;
			Action<ServerRegionSegmentUpdatedEvent> onSegment = e => segment = e;
			Action<ServerPlayersUpdateEvent> onPlayers = e => players = e;
			EventsManager.AddListener(onSegment);
			EventsManager.AddListener(onPlayers);
			try
			{
				Assert.Equal(Statuses.Resolved, Send(new RegionSegmentQueryCommand(_player.RegionId, Rect.MinMaxRect(354, 354, 414, 414))).State);
			}
			finally
			{
				EventsManager.RemoveListener(onSegment);
				EventsManager.RemoveListener(onPlayers);
			}
			WorldMapObject playerBase = Assert.Single(segment.WorldMapObjects);
			Assert.Equal(_player.BaseId, playerBase.Id);
			Assert.Equal(_player.Id, playerBase.PlayerBaseData.OwnerId);
			Assert.Equal(_player.Name, Assert.Single(players.Players).Name);

			// A segment elsewhere in the region is empty.
			segment = null;
			EventsManager.AddListener(onSegment);
			try
			{
				Send(new RegionSegmentQueryCommand(_player.RegionId, Rect.MinMaxRect(0, 0, 20, 20)));
			}
			finally
			{
				EventsManager.RemoveListener(onSegment);
			}
			Assert.Empty(segment.WorldMapObjects);

			ServerWorldMapObjectQueryEvent found = null;
			Action<ServerWorldMapObjectQueryEvent> onFound = e => found = e;
			EventsManager.AddListener(onFound);
			try
			{
				Send(new WorldMapObjectQueryCommand(new List<long> { _player.BaseId }, false, false));
				Assert.Equal(playerBase.Position.TilePosition.X, Assert.Single(found.WorldMapObjects).Position.TilePosition.X);

				IPromise unknown = Send(new WorldMapObjectQueryCommand(new List<long> { 424242 }, false, false));
				Assert.Equal(Statuses.Rejected, unknown.State);
			}
			finally
			{
				EventsManager.RemoveListener(onFound);
			}
		}

		[Fact]
		public void AMarchMovesWithTheServersClockReturnsHomeAndEndsAndIsRecalledOnlyOnce()
		{
			WorldMapObject playerBase = _server.World.BaseOf(_player);
			WorldMapPosition target = new WorldMapPosition { RegionId = playerBase.Position.RegionId, TilePosition = new TilePosition { X = playerBase.Position.TilePosition.X + 30, Y = playerBase.Position.TilePosition.Y + 40 } };
			long marchId = _server.World.SendMarch(_player, MarchType.Attack, target, 0, new List<Quantity> { new Quantity { WodId = 1, Amount = 10 } }).March.MarchData.Id;

			// 50 tiles at one tile a second: half way after 25 s, there after 50, home after 100.
			_now = _now.AddSeconds(25);
			March march = Assert.Single(PlayerMarches());
			Assert.Equal(MarchStatus.Outbound, march.Status);
			Assert.Equal(25, march.DurationData.SecondsSinceStart);
			Assert.Equal(50, march.DurationData.SecondsDuration);

			_now = _now.AddSeconds(30);
			Assert.Equal(MarchStatus.ReturningHome, Assert.Single(PlayerMarches()).Status);

			// Already on its way back: a recall is refused.
			IPromise recall = Send(new RecallMarchCommand(_player.BaseId, marchId, 0, false));
			Assert.Equal(Statuses.Rejected, recall.State);

			_now = _now.AddSeconds(60);
			Assert.Empty(PlayerMarches());

			// A march recalled half way turns home from where it is.
			long second = _server.World.SendMarch(_player, MarchType.Attack, target, 0, new List<Quantity> { new Quantity { WodId = 1, Amount = 10 } }).March.MarchData.Id;
			_now = _now.AddSeconds(25);
			Assert.Equal(Statuses.Resolved, Send(new RecallMarchCommand(_player.BaseId, second, 0, false)).State);
			March recalled = Assert.Single(PlayerMarches());
			Assert.Equal(MarchStatus.ReturningHome, recalled.Status);
			Assert.Equal(25, recalled.DurationData.SecondsDuration);
			Assert.Equal(Statuses.Rejected, Send(new RecallMarchCommand(_player.BaseId, 424242, 0, false)).State);
		}

		private List<March> PlayerMarches()
		{
			ServerUpdatePlayerMarchesEvent marches = null;
			Action<ServerUpdatePlayerMarchesEvent> onMarches = e => marches = e;
			EventsManager.AddListener(onMarches);
			try
			{
				Assert.Equal(Statuses.Resolved, Send(new GetPlayerMarchesCommand()).State);
			}
			finally
			{
				EventsManager.RemoveListener(onMarches);
			}
			return marches.Marches;
		}

		private IPromise Send(IClientServerCommand command)
		{
			IPromise sent = _network.SendCommand(command);
			GameStart.RunUntil(() => sent.State != Statuses.Pending);
			return sent;
		}

		private ISendCommand StartNetwork(int port)
		{
			string resources = Path.Combine(_folder, "Resources");
			File.WriteAllText(Path.Combine(resources, "Servers.json"),
				"{\"NetworkConfigurations\":[{\"ServerName\":\"local\",\"Host\":\"127.0.0.1\",\"Port\":" + port + "}]}");
			File.WriteAllText(Path.Combine(resources, "Network.prefab"),
				"{\"name\":\"Network\",\"components\":[{\"type\":\"ElroRia.Moonshots.CoreNetwork.CoreNetworkSystem\",\"fields\":" +
				"{\"_networkServerConfigurations\":\"@Servers\",\"MaxSecondsTimeOut\":10}}]}");

			CoreNetworkSystem network = Object.Instantiate(Resources.Load<GameObject>("Network")).GetComponent<CoreNetworkSystem>();
			bool connected = false;
			Action<ConnectionSucceedEvent> onConnected = e => connected = true;
			EventsManager.AddListener(onConnected);
			try
			{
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
