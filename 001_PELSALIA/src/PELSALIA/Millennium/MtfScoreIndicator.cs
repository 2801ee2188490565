/*
 * Sets the colour and the diamond size of one milestone marker on the progress bar.
 */
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MtfScoreIndicator : MonoBehaviour
    {
        public Text Text;
        public ImageMoonshots Diamond;
        public ImageMoonshots Vertical;

        /// <summary>
        /// Applies one colour to the diamond, the vertical line and the label text.
        /// </summary>
        public void SetAchievedColor(ColorReference newColor)
        { 
            Diamond.ColorReference = newColor;
            Vertical.ColorReference = newColor;
            Text.color = newColor.Value;
        }

        /// <summary>
        /// Scales only X and Y, and keeps Z at 1.
        /// </summary>
        public void SetDiamondScale(float scale)
        {
            Diamond.transform.localScale = new Vector3(scale, scale, 1f);
        }
    }
}
