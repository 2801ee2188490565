using System;
using System.Collections.Generic;
using System.IO;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Base;
using Com.Elroria.Millennium.Protobuf.Building;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using SilentOrbit.ProtocolBuffers;
using Xunit;

namespace Millennium.Tests
{
	public class ProtocolTests
	{
		static GetWorldMapBookmarksResponse Bookmarks()
		{
			return new GetWorldMapBookmarksResponse
			{
				Error = new ErrorMessage { Code = ErrorCodes.PEACE_SHIELD_ACTIVE, Message = "Schild aktiv – 盾" },
				WorldMapBookmark = new List<WorldMapBookmark>
				{
					new WorldMapBookmark
					{
						Id = 1L << 40,
						Name = "Heimat",
						Type = WorldMapBookmarkType.BookmarkEnemy,
						WorldMapPosition = new WorldMapPosition { RegionId = 7, TilePosition = new TilePosition { X = 300, Y = -2 } },
					},
					new WorldMapBookmark { Id = 2, Name = "", Type = WorldMapBookmarkType.BookmarkFriend },
				},
			};
		}

		// Sent and received the way the command base does it: ToBytes out, ToObject in.
		static T RoundTrip<T>(IProtoBuf message) where T : IProtoBuf, new()
		{
			var copy = new T();
			copy.ToObject(message.ToBytes());
			return copy;
		}

		[Fact]
		public void MessagesOfEveryShape_ComeBackEqual()
		{
			// Nested messages two deep, a repeated message, an enum, strings (multi-byte UTF-8 and
			// empty), a 64-bit id and a negative int.
			var bookmarks = RoundTrip<GetWorldMapBookmarksResponse>(Bookmarks());
			Assert.Equal(ErrorCodes.PEACE_SHIELD_ACTIVE, bookmarks.Error.Code);
			Assert.Equal("Schild aktiv – 盾", bookmarks.Error.Message);
			Assert.Equal(2, bookmarks.WorldMapBookmark.Count);
			var first = bookmarks.WorldMapBookmark[0];
			Assert.Equal(1L << 40, first.Id);
			Assert.Equal("Heimat", first.Name);
			Assert.Equal(WorldMapBookmarkType.BookmarkEnemy, first.Type);
			Assert.Equal(7, first.WorldMapPosition.RegionId);
			Assert.Equal(300, first.WorldMapPosition.TilePosition.X);
			Assert.Equal(-2, first.WorldMapPosition.TilePosition.Y);
			Assert.Equal("", bookmarks.WorldMapBookmark[1].Name);
			Assert.Null(bookmarks.WorldMapBookmark[1].WorldMapPosition);

			// Doubles, repeated varints, and fields numbered 16 and up whose keys take two bytes.
			var query = new PlayerBaseQueryResponse
			{
				StatList = new List<Stat> { new Stat { StatId = 3, CurrentValue = 1234.5 } },
				BuildingTaskList = new List<BuildingTask>
				{
					new BuildingTask { Id = 9, SlotId = 4, CanRequestHelp = true, TaskDuration = new TaskDuration { SecondsDuration = 600, SecondsUntilEnd = 42 } },
				},
				ShieldDurationSeconds = 86400,
				SlotRestrictionWodIds = new List<int> { 11, -1, 13 },
			};
			var back = RoundTrip<PlayerBaseQueryResponse>(query);
			Assert.Null(back.Error);
			Assert.Equal(1234.5, back.StatList[0].CurrentValue);
			Assert.Equal(3, back.StatList[0].StatId);
			Assert.Equal(600, back.BuildingTaskList[0].TaskDuration.SecondsDuration);
			Assert.Equal(42, back.BuildingTaskList[0].TaskDuration.SecondsUntilEnd);
			Assert.True(back.BuildingTaskList[0].CanRequestHelp);
			Assert.Equal(86400, back.ShieldDurationSeconds);
			Assert.Equal(new List<int> { 11, -1, 13 }, back.SlotRestrictionWodIds);
		}

		[Fact]
		public void UnknownFieldsOfEveryWireType_AreSkipped()
		{
			var known = new WorldMapPosition { RegionId = 5, TilePosition = new TilePosition { X = 1, Y = 2 } };
			var stream = new MemoryStream();
			// A newer server may send fields this client does not know: field 20 varint, field 21
			// fixed64, field 22 length-delimited, field 23 a group, field 24 fixed32.
			ProtocolParser.WriteUInt32(stream, (20 << 3) | 0);
			ProtocolParser.WriteUInt64(stream, ulong.MaxValue);
			ProtocolParser.WriteUInt32(stream, (21 << 3) | 1);
			stream.Write(new byte[8], 0, 8);
			WorldMapPosition.Serialize(stream, known);
			ProtocolParser.WriteUInt32(stream, (22 << 3) | 2);
			ProtocolParser.WriteBytes(stream, new byte[] { 8, 99, 0xFF });
			ProtocolParser.WriteUInt32(stream, (23 << 3) | 3);
			ProtocolParser.WriteUInt32(stream, (1 << 3) | 0);
			ProtocolParser.WriteUInt64(stream, 77);
			ProtocolParser.WriteUInt32(stream, (23 << 3) | 4);
			ProtocolParser.WriteUInt32(stream, (24 << 3) | 5);
			stream.Write(new byte[4], 0, 4);

			var read = WorldMapPosition.Deserialize(stream.ToArray());
			Assert.Equal(5, read.RegionId);
			Assert.Equal(1, read.TilePosition.X);
			Assert.Equal(2, read.TilePosition.Y);

			// The same inside a nested message, whose length prefix must still be honoured.
			var outer = new MemoryStream();
			outer.WriteByte(18);
			ProtocolParser.WriteBytes(outer, stream.ToArray());
			ProtocolParser.WriteUInt32(outer, (1 << 3) | 0);
			ProtocolParser.WriteUInt64(outer, 1234);
			var bookmark = WorldMapBookmark.Deserialize(outer.ToArray());
			Assert.Equal(1234, bookmark.Id);
			Assert.Equal(5, bookmark.WorldMapPosition.RegionId);
		}

		[Fact]
		public void TruncatedMessages_RaiseProtocolBufferException()
		{
			byte[] whole = Bookmarks().ToBytes();
			// Cut inside the error text, inside the bookmark id varint, and inside a field key.
			int text = Array.IndexOf(whole, (byte)'S');
			Assert.Throws<ProtocolBufferException>(() => GetWorldMapBookmarksResponse.Deserialize(whole.AsSpan(0, text + 3).ToArray()));
			Assert.Throws<ProtocolBufferException>(() => WorldMapBookmark.Deserialize(new byte[] { 8, 0x80, 0x80 }));
			Assert.Throws<ProtocolBufferException>(() => WorldMapBookmark.Deserialize(new byte[] { 0xA0 }));
			// A field number 0 means the stream is out of step.
			Assert.Throws<ProtocolBufferException>(() => WorldMapBookmark.Deserialize(new byte[] { 0, 0 }));
		}
	}
}
