/*
 * Holds serializable settings for a progress-style floating action button, adding a fill method, a
 * progress icon and its color, and a value to the base button parameters. Clone builds a fresh
 * instance and fills it through CopyFrom.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class ProgressButtonParameters : FloatingActionButtonDefaultParameters
    {
        public Image.FillMethod FillMethod;
        public Sprite ProgressIcon;
        public ColorReference ProgressIconColor;
        public float Value;

        public bool UpdateOnlyValueAndText;

        public ProgressButtonParameters()
        {
        }

        public ProgressButtonParameters Clone()
        {
            ProgressButtonParameters newProgressButtonParameters = new ProgressButtonParameters();
            newProgressButtonParameters.CopyFrom(this);
            return newProgressButtonParameters;
        }

        /// <summary>
        /// Assigns each field one by one, including the base Style, Icon and IconColor.
        /// UpdateOnlyValueAndText is not copied, so a Clone starts with it false.
        /// </summary>
        public void CopyFrom(ProgressButtonParameters buttonParameters)
        {
            Style = buttonParameters.Style;
            Icon = buttonParameters.Icon;
            IconColor = buttonParameters.IconColor;

            FillMethod = buttonParameters.FillMethod;
            ProgressIcon = buttonParameters.ProgressIcon;
            ProgressIconColor = buttonParameters.ProgressIconColor;
            Value = buttonParameters.Value;
        }
    }
}
