namespace ElroRia.Millenium.Monitoring.Events
{
    using System.Collections.Generic;

    /// <summary>
    /// Logged when a scene change is completed.
    /// </summary>
    public class SceneLoadedSplunkEvent : BaseSplunkEvent
    {
        public SceneLoadedSplunkEvent(string sceneName, string loadedTime)
            : base((int)SplunkEventEnum.SceneLoadedSplunkEvent)
        {
            SceneName = sceneName;
            LoadedTime = loadedTime;
        }

        /// <summary>
        /// Gets the scene name.
        /// </summary>
        public string SceneName { get; private set; }

        /// <summary>
        /// Gets the scene load duration.
        /// </summary>
        public string LoadedTime { get; private set; }

        protected override Dictionary<string, string> Serialize()
        {
            Dictionary<string, string> serializedData = base.Serialize();

            // The scene name goes in the shared "additionalInfo" key because no scene-specific key
            // exists.
            serializedData["deltaTime"] = LoadedTime;
            serializedData["additionalInfo"] = SceneName;

            return serializedData;
        }
    }
}
