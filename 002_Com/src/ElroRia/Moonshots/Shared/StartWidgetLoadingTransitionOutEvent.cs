namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Asks the loading transition to uncover what it covers.
    /// </summary>
    public class StartWidgetLoadingTransitionOutEvent : GameEvent
    {
        public WidgetLoadingTransition Transition { get; private set; }

        public StartWidgetLoadingTransitionOutEvent Set(WidgetLoadingTransition transition)
        {
            Transition = transition;
            return this;
        }
    }
}
