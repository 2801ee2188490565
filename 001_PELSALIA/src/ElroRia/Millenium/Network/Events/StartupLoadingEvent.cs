using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Events
{
    /// <summary>
    /// Sent once the start-up loading is done, with the seconds it took since the app started.
    /// </summary>
    public class StartupLoadingEvent : GameEvent
    {
        public double DeltaTime { get; private set; }

        public StartupLoadingEvent Set(double deltaTime)
        {
            DeltaTime = deltaTime;
            return this;
        }
    }
}
