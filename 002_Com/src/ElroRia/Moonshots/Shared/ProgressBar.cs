using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Bar with two fill layers, background, border, two labels and an optional glow; the glow
    /// starts hidden.
    /// </summary>
    public class ProgressBar : Widget<WidgetParameters>
    {
        #region fields

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent LeftText = null;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent RightText = null;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent PrimaryFill = null;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent SecondaryFill = null;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Background = null;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Border = null;

        [SerializeField]
        protected ImageSlotContentBehaviour Glow = null;

        #endregion fields

        // Data
        private Sprite _cachedPrimaryFillImage;
        private string _cachedPrimaryFillSpriteId;
        private ColorReference _cachedBackgroundColor;
        private ColorReference _cachedPrimaryFillColor;
        private ColorReference _cachedSecondaryFillColor;
        private ColorReference _cachedBorderColor;

        #region methods

        /// <summary>
        /// Snapshots the serialized fill sprite and colours before any setter runs, so Dispose can
        /// restore them when the instance goes back to the pool.
        /// </summary>
        protected override IPromise InitializeData()
        {
            _cachedPrimaryFillImage = PrimaryFill.Parameters.Sprite;
            _cachedPrimaryFillSpriteId = PrimaryFill.Parameters.SpriteId;
            _cachedBackgroundColor = Background.Parameters.Color;
            _cachedBorderColor = Border.Parameters.Color;
            _cachedPrimaryFillColor = PrimaryFill.Parameters.Color;
            _cachedSecondaryFillColor = SecondaryFill.Parameters.Color;

            // All six slots spawn in parallel; Glow is not spawned here and is driven only through
            // its behaviour.
            return Promise
                .All(
                SpawnContentInLayout(LeftText, LeftText.Parameters),
                SpawnContentInLayout(RightText, RightText.Parameters),
                SpawnContentInLayout(PrimaryFill, PrimaryFill.Parameters),
                SpawnContentInLayout(SecondaryFill, SecondaryFill.Parameters),
                SpawnContentInLayout(Background, Background.Parameters),
                SpawnContentInLayout(Border, Border.Parameters)
                );
        }

        /// <summary>
        /// Image types are set only after spawning, because the image widgets do not exist before
        /// that.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();

            PrimaryFill.As<ImageWidget>().SetTypeToFill();
            SecondaryFill.As<ImageWidget>().SetTypeToFill();
            Border.As<ImageWidget>().SetType(Image.Type.Tiled);

            // The glow stays hidden until SetGlowVisibility(true) is called.
            Glow.As<ImageWidget>().SetType(Image.Type.Tiled);
            Glow.As<ImageWidget>().Visible = false;
        }

        /// <summary>
        /// Disposes of widget and releases pooled resources.
        /// </summary>
        public override void Dispose()
        {
            // The cached values are restored before base.Dispose, so a reused bar does not keep
            // colours or sprites set by its previous user.
            PrimaryFill.Parameters.Sprite = _cachedPrimaryFillImage;
            PrimaryFill.Parameters.SpriteId = _cachedPrimaryFillSpriteId;
            Background.Parameters.Color = _cachedBackgroundColor;
            Border.Parameters.Color = _cachedBorderColor;
            PrimaryFill.Parameters.Color = _cachedPrimaryFillColor;
            SecondaryFill.Parameters.Color = _cachedSecondaryFillColor;

            base.Dispose();
        }

        /// <summary>
        /// Sets the left text no matter if this is localized or not.
        /// </summary>
        /// <param name="primaryText">Translated text or number.</param>
        /// <param name="secondaryText">Currently not used.</param>
        public void SetLocalizedLeftText(string primaryText, string secondaryText = null)
        {
            // Passes the text through unchanged; secondaryText is ignored.
            LeftText.As<LabelWidget>().SetTextRaw(primaryText);
        }

        /// <summary>
        /// Sets the right text no matter if this is localized or not.
        /// </summary>
        /// <param name="text">Translated text or number.</param>
        public void SetLocalizedRightText(string text)
        {
            RightText.As<LabelWidget>().SetTextRaw(text);
        }

        /// <summary>
        /// Sets the left text.
        /// </summary>
        /// <param name="primaryText">Text or number.</param>
        /// <param name="secondaryText">Currently not used.</param>
        public void SetLeftText(string primaryText, string secondaryText = null)
        {
            // Unlike SetLocalizedLeftText, this goes through SetText rather than SetTextRaw.
            LeftText.As<LabelWidget>().SetText(primaryText);
        }

        /// <summary>
        /// Sets the right text.
        /// </summary>
        /// <param name="text">Text or number.</param>
        public void SetRightText(string text)
        {
            RightText.As<LabelWidget>().SetText(text);
        }

        /// <summary>
        /// Sets the fill of the primary fill.
        /// </summary>
        /// <param name="value">The value (from 0 to 1).</param>
        public void SetPrimaryFillValue(float value)
        {
            // The value is passed through unclamped, so callers keep it between 0 and 1.
            PrimaryFill.As<ImageWidget>().FillAmount = value;
        }

        /// <summary>
        /// Sets the fill of the secondary fill.
        /// </summary>
        /// <param name="value">The value (from 0 to 1).</param>
        public void SetSecondaryFillValue(float value)
        {
            SecondaryFill.As<ImageWidget>().FillAmount = value;
        }

        /// <summary>
        /// Sets the primary fill color.
        /// </summary>
        /// <param name="color">The color.</param>
        public void SetPrimaryFillColor(ColorReference color)
        {
            PrimaryFill.As<ImageWidget>().SetColor(color);
        }

        /// <summary>
        /// Sets the primary fill sprite.
        /// </summary>
        /// <param name="sprite">The sprite.</param>
        public void SetPrimaryFillSprite(Sprite sprite)
        {
            PrimaryFill.As<ImageWidget>().SetSprite(sprite);
        }

        /// <summary>
        /// Sets the secondary fill color.
        /// </summary>
        /// <param name="color">The color.</param>
        public void SetSecondaryFillColor(ColorReference color)
        {
            SecondaryFill.As<ImageWidget>().SetColor(color);
        }

        /// <summary>
        /// Sets the background color.
        /// </summary>
        /// <param name="color">The color.</param>
        public void SetBackgroundColor(ColorReference color)
        {
            Background.As<ImageWidget>().SetColor(color);
        }

        /// <summary>
        /// Sets the border color.
        /// </summary>
        /// <param name="color">The color.</param>
        public void SetBorderColor(ColorReference color)
        {
            Border.As<ImageWidget>().SetColor(color);
        }

        /// <summary>
        /// Toggles only visibility; the glow's sprite and colour never change here.
        /// </summary>
        public void SetGlowVisibility(bool visible)
        {
            Glow.As<ImageWidget>().Visible = visible;
        }

        #endregion methods
    }
}
