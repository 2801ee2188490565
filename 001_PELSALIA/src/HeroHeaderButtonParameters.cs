/*
 * Serializable widget parameters that carry a single Action callback for the hero header button.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;
using UnityEngine.UI;
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Hero;

#region Parameters
[System.Serializable]
public class HeroHeaderButtonParameters : WidgetParameters
{
  public Action Action;
}
#endregion
