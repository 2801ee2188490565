/*
 * A stat formatter that also reports its modifier type, a custom localization key and a label.
 */
namespace ElroRia.Millennium.Stats
{
    public interface IModifierStatFormatter : IStatFormatter, IStatFormat, IHasFormat, IHasFormatExceptions, IHasValueDirection
    {
        StatModifierType Type { get; }
        string CustomLocalizationKey { get; }
        string LocalizationLabel { get; }
    }
}
