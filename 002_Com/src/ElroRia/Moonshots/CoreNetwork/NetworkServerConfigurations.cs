/*
 * ScriptableObject asset that holds an editable list of server configurations.
 */
using ElroRia.Moonshots.CoreNetwork;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.CoreNetwork
{    /// <summary>
    ///     List of network server configurations
    /// </summary>
    public class NetworkServerConfigurations : ScriptableObject
    {
        /// <summary>
        /// Initialised empty so a new asset starts with a list rather than null.
        /// </summary>
        public List<ServerConfiguration> NetworkConfigurations = new List<ServerConfiguration>();
    }
}
