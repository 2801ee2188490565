/*
 * Reports that a scene finished loading. It carries the scene name and a load time as text, both
 * set once in the constructor and read-only after that.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class SceneloadedEvent : GameEvent
    {
        public SceneloadedEvent(string sceneName, string loadedTime)
        {
            SceneName = sceneName;
            LoadedTime = loadedTime;
        }

        public string SceneName { get; private set; }

        public string LoadedTime { get; private set; }
    }
}
