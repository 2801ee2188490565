/*
 * Progress bar that adds an extra fill image, driven by Value1 and an optional colour, on top of
 * the multi-text bar.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
  [Serializable]
  public class LootProgressBarParameters : MultiTextProgressBarParameters
  {
    public float Value1;
    public ColorReference Fill1Color;
  }


  [Serializable]
  public class LootProgressBarSlotContent : SlotContent
  {
    public LootProgressBarParameters Parameters;
  }

  public class LootProgressBar : BaseMultiTextProgressBar<LootProgressBarParameters>
  {
    [SerializeField]
    protected ImageMoonshots Fill1;

    protected override void UpdateParameters()
    {
      if (Model != null)
      {
        // A null colour leaves the image's current colour in place.
        if (Model.Fill1Color != null)
        {
          Fill1.ColorReference = Model.Fill1Color;
        }

        Fill1.fillAmount = Model.Value1;
      }

      base.UpdateParameters();
    }

    /// <summary>
    /// Updates the model and the image without a full parameter refresh; Model must already be set.
    /// </summary>
    public virtual void SetValue1(float value)
    {
      Model.Value1 = value;
      Fill1.fillAmount = value;
    }
  }
}
