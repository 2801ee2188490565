/*
 * Positions a score marker along the x axis of a bar and shows the score on one side of it. The
 * left text is used past the halfway point of progress and the right text otherwise.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
    public class MtfCurrentScoreIndicator : MonoBehaviour {
        public ImageMoonshots VerticalA;
        public ImageMoonshots VerticalB;
        public TextMoonshots TextLeft;
        public TextMoonshots TextRight;

        public void SetProgress(float position, float progress) {
            RectTransform rectTransform = GetComponent<RectTransform>();
            // Only x changes; y and z keep their current values.
            rectTransform.localPosition = new Vector3(position - 5 /*half vertical width*/, rectTransform.localPosition.y, rectTransform.localPosition.z);
            // A progress of exactly 0.5 falls to the else branch and shows the right text.
            if (progress > 0.5) {
                TextLeft.gameObject.SetActive(true);
                TextRight.gameObject.SetActive(false);
            }
            else {
                TextLeft.gameObject.SetActive(false);
                TextRight.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Both texts always hold the same score, so SetProgress can switch sides without setting
        /// new text.
        /// </summary>
        public void SetScore(string score) {
            TextLeft.text = score.ToString();
            TextRight.text = score.ToString();
        }
    }
}
