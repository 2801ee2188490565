using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Events
{
    /// <summary>
    /// A wrapper event for the response of the fuse command.
    /// </summary>
    public sealed class ServerFusedMaterialEvent : GameEvent
    {
        public int MaterialId { get; private set; }
        public int ResultMaterialId { get; private set; }

        /// <summary>
        /// Sets the needed information for the event to be send.
        /// </summary>
        /// <param name="startMaterialId">ID of fused material</param>
        /// <param name="resultMaterialId">ID for fused result</param>
        public ServerFusedMaterialEvent Set(int startMaterialId, int resultMaterialId)
        {
            MaterialId = startMaterialId;
            ResultMaterialId = resultMaterialId;
            return this;
        }
    }
}
