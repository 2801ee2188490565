/*
 * Subclasses UnityEngine.UI.Text without adding or overriding any members, so it behaves exactly
 * as a Text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared 
{
    public class NonDrawingGraphic : Text
    {
    }
}
