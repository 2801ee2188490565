/*
 * Event bundling a clickable world object, its Transform and a callback; Set fills all three and
 * returns itself for chaining.
 */
using System;
using ElroRia.Millenium.Inputs.World;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
  public class SetupTutorialWorldObjectOverlayButtonEvent : GameEvent
  {
    public Transform WorldMapObjectTransform;
    public IWorldObjectClickable WorldObjectClickable;
    public Action ButtonClicked;

    /// <summary>
    /// The argument order differs from the field order: the clickable comes first, then the
    /// transform, then the callback.
    /// </summary>
    public SetupTutorialWorldObjectOverlayButtonEvent Set(IWorldObjectClickable worldObjectClickable, Transform objectTransform, Action buttonClicked)
    {
      this.WorldObjectClickable = worldObjectClickable;
      this.WorldMapObjectTransform = objectTransform;
      ButtonClicked = buttonClicked;
      return this;
    }
  }
}
