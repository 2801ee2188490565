/*
 * A game state event whose Set hides the base Set and returns this subtype for chaining.
 */
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.Hud;

public class ChangeGameStateEvent : GameStateChangedEvent
{
	public new ChangeGameStateEvent Set(GameStateEnum activeGameState)
	{
        base.Set(activeGameState);
		return this;
	}
}
