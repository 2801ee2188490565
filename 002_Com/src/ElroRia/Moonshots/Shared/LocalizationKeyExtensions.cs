namespace ElroRia.Moonshots.Shared
{
    public static class LocalizationKeyExtensions
    {
        /// <summary>
        /// The key's text in the current language, formatted with the arguments if any are given.
        /// </summary>
        public static string Text(this LocalizationKey key, params object[] args)
        {
            var localizationSystem = Systems.Get<LocalizationSystem>();
            return args != null && args.Length > 0 ? localizationSystem.Text(key, args) : localizationSystem.Text(key);
        }
    }
}
