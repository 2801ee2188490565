using ElroRia.Moonshots.Shared;

namespace ElroRia.Millennium.Buffs
{
	/// <summary>
	/// A buff the server reports as active, counted down on the client until it expires.
	/// </summary>
	public sealed class ActiveBuff : IActiveBuff
	{
		public ActiveBuff(Com.Elroria.Millennium.Protobuf.Commons.ActiveBuff buff)
		{
			WodId = buff.WodId;
			SecondsRemaining = buff.SecondsRemaining;
		}

		public int WodId { get; private set; }

		public bool IsExpired
		{
			get { return SecondsRemaining <= 0; }
		}

		public long SecondsRemaining { get; set; }
	}
}
