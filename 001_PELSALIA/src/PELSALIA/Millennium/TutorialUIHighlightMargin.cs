using System;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Extra room, in pixels, above and below a highlighted UI element.
    /// </summary>
    [Serializable]
    public class TutorialUIHighlightMargin
    {
        public float Top;

        public float Bottom;
    }
}
