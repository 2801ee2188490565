/*
 * Fills a styled text, an icon and the icon's background from ValueIconLabelParameters. Init
 * resolves once AssetProvider has loaded a sprite by the icon's name and set it on the icon image.
 */
namespace ElroRia.Moonshots.Shared
{
    using UnityEngine;

    public class ValueIconLabel : Widget<ValueIconLabelParameters>
    {
        [SerializeField]
        private TextMoonshots _text;
        [SerializeField]
        private ImageMoonshots _icon;
        [SerializeField]
        private ImageMoonshots _iconBackground;

        protected override IPromise InitializeData()
        {
            _text.text = Model.Text;
            _text.SetTextStyle(Model.TextStyle);
            _icon.ColorReference = Model.IconColor;
            _iconBackground.ColorReference = Model.IconBackgroundColor;

            return AssetProvider.GetSpriteAndSet(Model.Icon.name, _icon);
        }

        public void SetText(string newText)
        {
            // Unlike init, which shows Text raw, this localizes the new text and upper-cases it
            // when the style asks.
            _text.text = Model.TextStyle.UpperCase ? Systems.Get<LocalizationSystem>().Text(newText).ToUpper() : Systems.Get<LocalizationSystem>().Text(newText);
        }
    }
}
