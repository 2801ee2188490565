using ElroRia.Moonshots.Shared;

namespace ElroRia.Millennium.Buffs
{
	/// <summary>
	/// Sent when the player's base level falls into the beginner's boost range.
	/// </summary>
	public sealed class BeginnersBoostActivatedEvent : GameEvent {}
}
