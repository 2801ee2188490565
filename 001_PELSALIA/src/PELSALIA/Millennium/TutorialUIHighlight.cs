using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// The tutorial frame over a UI element: it takes the element's place and size, grown by the
    /// margin above and below.
    /// </summary>
    public class TutorialUIHighlight : MonoBehaviour
    {
        public void ShowHighlight(RectTransform target, TutorialUIHighlightMargin margin)
        {
            var rectTransform = (RectTransform)transform;
            Vector2 size = target.rect.size;
            rectTransform.position = target.position;
            rectTransform.sizeDelta = new Vector2(size.x, size.y + margin.Top + margin.Bottom);
            // The frame grows by Top upwards and Bottom downwards, so its centre moves by half the
            // difference.
            rectTransform.anchoredPosition += new Vector2(0, (margin.Top - margin.Bottom) / 2);
            gameObject.SetActive(true);
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }
    }
}
