/*
 * Base asset for commands that are built when requested. This base returns null, and each subclass
 * builds its own command.
 */
using ElroRia.Moonshots.CoreNetwork;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ScriptableCommand : ScriptableObject, IHasClientServerCommand
    {
        virtual public IClientServerCommand GetCommand()
        {
            return null;
        }
    }
}
