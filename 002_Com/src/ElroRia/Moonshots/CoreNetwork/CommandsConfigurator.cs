using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.CoreNetwork
{
    /// <summary>
    /// Settings asset of the commands: the command types listed here are answered by their own
    /// ProcessMockResponse instead of the server.
    /// </summary>
    public class CommandsConfigurator : ScriptableObject
    {
        [SerializeField]
        private List<ScriptableIClientServerCommandType> _mockedCommands = new List<ScriptableIClientServerCommandType>();

        public bool IsMocked(IClientServerCommand command)
        {
            Type type = command.GetType();
            for (int i = 0; i < _mockedCommands.Count; i++)
            {
                if (_mockedCommands[i] != null && _mockedCommands[i].GetSerializedType() == type)
                    return true;
            }
            return false;
        }
    }
}
