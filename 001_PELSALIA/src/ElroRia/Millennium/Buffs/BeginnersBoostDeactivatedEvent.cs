using ElroRia.Moonshots.Shared;

namespace ElroRia.Millennium.Buffs
{
	/// <summary>
	/// Sent when the player's base level grows past the beginner's boost range.
	/// </summary>
	public sealed class BeginnersBoostDeactivatedEvent : GameEvent {}
}
