/*
 * Game event that carries whether the chat screen is visible. Set fills it and returns the same
 * instance, so calls can be chained.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Chat.Events {
	public class ChatScreenVisibleEvent : GameEvent {
		public bool IsVisible { get; private set; }

		public ChatScreenVisibleEvent Set(bool isVisible) {
			IsVisible = isVisible;
			return this;
		}
	}
}
