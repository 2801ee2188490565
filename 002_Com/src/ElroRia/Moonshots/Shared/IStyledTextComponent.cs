/*
 * Abstraction over a text component. It holds text, color, visibility, font size, rich text and
 * raycast settings, applies a TextStyleConfig, and exposes the underlying Unity UI Graphic.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public interface IStyledTextComponent
    {
        string Text { get; set; }
        Color Color { get; set; }
        bool Active { get; set; }

        float FontSize { get; set; }

        bool SupportRichText { get; set; }

        void SetTextStyle(TextStyleConfig textStyle);

        Graphic GetGraphics();

        bool IsRaycastTarget { get; set; }
    }
}
