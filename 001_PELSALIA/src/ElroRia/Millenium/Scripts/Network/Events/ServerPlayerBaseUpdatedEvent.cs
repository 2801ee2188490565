using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Military;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Network.Events
{
    /// <summary>
    /// An event that is sent when the server has sent an update about the player's base state.
    /// </summary>
    public class ServerPlayerBaseUpdatedEvent : GameEvent
    {
        /// <summary>
        /// A data object to store the information received from the server about the update done to the player's base state.
        /// </summary>
        /// <param name="gameCommandIntValue">An integer value for the game command that initiated this event. If the int value is 0 then it means that no game command is associated with this event.</param>
        public ServerPlayerBaseUpdatedEvent(int gameCommandIntValue) : this((GameCommands)gameCommandIntValue) { }

        /// <summary>
        /// A data object to store the information received from the server about the update done to the player's base state.
        /// </summary>
        /// <param name="gameCommand">The game command. This field is used to tell which game command originated this event.</param>
        public ServerPlayerBaseUpdatedEvent(GameCommands gameCommand)
        {
            // Every list starts as null and stays null unless its setter is called, so listeners
            // must treat null as "not part of this update" rather than as empty.
            UpdatedByGameCommand = gameCommand;
        }

        /// <summary>
        /// Returns the optional game command that initiated this event. If no game command is present then it means that this event was not initiated by a game command.
        /// </summary>
        public GameCommands UpdatedByGameCommand { get; private set; }

        /// <summary>
        /// Returns the list of traps received in this event.
        /// </summary>
        public List<Quantity> Traps { get; private set; }

        /// <summary>
        /// Returns the list of trap tasks received in this event.
        /// </summary>
        public List<TrapsTask> TrapTasks { get; private set; }

        /// <summary>
        /// Returns the list of units received in this event.
        /// </summary>
        public List<Quantity> Units { get; private set; }

        /// <summary>
        /// Returns the list of unit tasks received in this event.
        /// </summary>
        public List<UnitsTask> UnitTasks { get; private set; }

        /// <summary>
        /// Used to store the list of traps received.
        /// </summary>
        /// <param name="trapsReceived">The list of new traps values</param>
        public ServerPlayerBaseUpdatedEvent SetTraps(List<Quantity> trapsReceived)
        {
            Traps = trapsReceived;
            return this;
        }

        /// <summary>
        /// Used to store the list of traps received.
        /// </summary>
        /// <param name="trapsReceived">The list of new traps values</param>
        public ServerPlayerBaseUpdatedEvent SetTraps(params Quantity[] trapsReceived)
        {
            Traps = new List<Quantity>(trapsReceived);
            return this;
        }

        /// <summary>
        /// Used to store the list of trap tasks received.
        /// </summary>
        /// <param name="trapTasksReceived">The list of trap tasks</param>
        public ServerPlayerBaseUpdatedEvent SetTrapTasks(List<TrapsTask> trapTasksReceived)
        {
            TrapTasks = trapTasksReceived;
            return this;
        }

        /// <summary>
        /// Used to store the list of trap tasks received.
        /// </summary>
        /// <param name="trapTasksReceived">The list of trap tasks</param>
        public ServerPlayerBaseUpdatedEvent SetTrapTasks(params TrapsTask[] trapTasksReceived)
        {
            TrapTasks = new List<TrapsTask>(trapTasksReceived);
            return this;
        }

        /// <summary>
        /// Used to store the list of units received.
        /// </summary>
        /// <param name="unitsReceived">The list of new units values</param>
        public ServerPlayerBaseUpdatedEvent SetUnits(List<Quantity> unitsReceived)
        {
            Units = unitsReceived;
            return this;
        }

        /// <summary>
        /// Used to store the list of units received.
        /// </summary>
        /// <param name="unitsReceived">The list of new units values</param>
        public ServerPlayerBaseUpdatedEvent SetUnits(params Quantity[] unitsReceived)
        {
            Units = new List<Quantity>(unitsReceived);
            return this;
        }

        /// <summary>
        /// Used to store the list of unit tasks received.
        /// </summary>
        /// <param name="unitTasksReceived">The list of unit tasks</param>
        public ServerPlayerBaseUpdatedEvent SetUnitTasks(List<UnitsTask> unitTasksReceived)
        {
            UnitTasks = unitTasksReceived;
            return this;
        }

        /// <summary>
        /// Used to store the list of unit tasks received.
        /// </summary>
        /// <param name="unitTasksReceived">The list of unit tasks</param>
        public ServerPlayerBaseUpdatedEvent SetUnitTasks(params UnitsTask[] unitTasksReceived)
        {
            UnitTasks = new List<UnitsTask>(unitTasksReceived);
            return this;
        }
    }
}
