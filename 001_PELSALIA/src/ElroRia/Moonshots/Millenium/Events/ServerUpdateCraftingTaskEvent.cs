/*
 * Carries one manufacturing task from the server as a crafting update, filled through a chained
 * Set call.
 */
using Com.Elroria.Millennium.Protobuf.Equipment;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Events
{
    public sealed class ServerUpdateCraftingTaskEvent : GameEvent
    {
        public ManufacturingTask Task { get; private set; }

        public ServerUpdateCraftingTaskEvent Set(ManufacturingTask task)
        {
            Task = task;

            return this;
        }
    }
}
