using ElroRia.Moonshots.Shared;

/// <summary>
/// Carries whether the peace shield is active.
/// </summary>
public class PeaceShieldUpdateEvent : GameEvent {
	public bool IsActive;
}
