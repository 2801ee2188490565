/*
 * Checks that processing an active-buff query response raises ServerActiveBuffsUpdatedEvent with
 * the response's buffs in their order, and that a buff with zero seconds left reports itself
 * expired while one with sixty does not.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Moonshots.Shared;
using Xunit;
using ProtoActiveBuff = Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff;

namespace Millennium.Tests
{
	[Collection("Engine")]
	public class BuffsTests
	{
		[Fact]
		public void ActiveBuffQuery_PassesTheServersBuffsOn_AndABuffWithNoTimeLeftIsExpired()
		{
			List<IActiveBuff> received = null;
			Action<ServerActiveBuffsUpdatedEvent> listener = e => received = e.ActiveBuffs;
			// Removed in the finally block, so a throwing ProcessResponse still leaves no handler
			// on EventsManager for later tests.
			EventsManager.AddListener(listener);
			try
			{
				var response = new PlayerActiveBuffQueryResponse();
				response.BuffList = new List<ProtoActiveBuff>
				{
					new ProtoActiveBuff { WodId = 7, SecondsRemaining = 60 },
					new ProtoActiveBuff { WodId = 8, SecondsRemaining = 0 }
				};
				new PlayerActiveBuffQueryCommand().ProcessResponse(response);
			}
			finally
			{
				EventsManager.RemoveListener(listener);
			}

			// If no event was raised, received stays null and this line fails.
			Assert.Equal(new[] { 7, 8 }, received.ConvertAll(b => b.WodId));
			Assert.Equal(60, received[0].SecondsRemaining);
			Assert.False(received[0].IsExpired);
			Assert.True(received[1].IsExpired);
		}
	}
}
