/*
 * Asks the server to spawn one mercenary base at a world map position, with a level, an expiry in
 * seconds, a base state and a type string. The response is not applied to client state. It is only
 * written to the Unity log as a warning, with the message id, its GameCommands name and the
 * response serialized as JSON.
 */
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Millenium.WorldMap;

namespace ElroRia.Millenium.Network.Commands.Cheats
{
	public class MercenaryBaseSingleSpawnCheatCommand : ClientServerCommand<MercenaryBaseSingleSpawnCheatRequest, MercenaryBaseSingleSpawnCheatResponse>
	{
		public MercenaryBaseSingleSpawnCheatCommand(WorldMapCoordinates coordinates, int level, long time, BaseState state, string mercBaseType) : base((int)GameCommands.MercenaryBaseSingleSpawnCheat)
		{
			Request.Level = level;
			Request.SecondsToExpire = time;
			// The world map coordinates go through an explicit conversion to the protobuf position
			// type.
			Request.Position = (WorldMapPosition)coordinates;
			Request.State = state;
			Request.BaseType = mercBaseType;
		}

		public override void ProcessResponse(MercenaryBaseSingleSpawnCheatResponse response)
		{

			UnityEngine.Debug.LogWarning(string.Format ("Message {0}:{1}, Response {2}", MessageId, (GameCommands)MessageId, Newtonsoft.Json.JsonConvert.SerializeObject (response)));
		}


		public override void ProcessMockResponse()
		{

		}
	}
}
