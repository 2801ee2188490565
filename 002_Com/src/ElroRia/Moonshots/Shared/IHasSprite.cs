/*
 * Exposes a read-only Unity Sprite for display by callers.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public interface IHasSprite
    {
        Sprite Sprite { get; }
    }
}
