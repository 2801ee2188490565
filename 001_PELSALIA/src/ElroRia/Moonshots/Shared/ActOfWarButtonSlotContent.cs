/*
 * Defines serializable parameters for the act-of-war button, with a Clone that copies LocId,
 * LocalizedText and Action into a new instance. The slot content exposes those parameters through
 * the base Params property.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// The ActOfWarButton Parameters. For use with the ParameterSlot Component.
    /// </summary>
    [Serializable]
    public class ActOfWarButtonParameters : ButtonWidgetBaseParameters
    {
        public ActOfWarButtonParameters Clone()
        {
            ActOfWarButtonParameters clone = new ActOfWarButtonParameters
            {
                LocId = LocId,
                LocalizedText = LocalizedText,
                Action = Action,
            };

            return clone;
        }
    }


    [Serializable]
    public class ActOfWarButtonSlotContent : ButtonSlotContentBase
    {
        public override ButtonWidgetBaseParameters Params
        {
            get { return Parameters; }
            // A parameters object of any other type becomes null here, because the as cast yields
            // null instead of throwing.
            set { Parameters = value as ActOfWarButtonParameters; }
        }
        public ActOfWarButtonParameters Parameters = new ActOfWarButtonParameters();
    }
}
