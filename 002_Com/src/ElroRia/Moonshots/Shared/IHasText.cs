/*
 * Exposes a LocalizationKey that ILocalizationSystem.Text can turn into display text.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IHasText
    {
        LocalizationKey LocalizationKey { get; }
    }
}
