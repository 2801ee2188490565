namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Holds the shared ILog implementation. A system replaces it at start-up (see
    /// MillenniumSystem.AwakeSystem); until then it is null.
    /// </summary>
    public static class Logger
    {
        private static ILog _implementation;

        public static void SetLoggerImplementation(ILog implementation)
        {
            _implementation = implementation;
        }
    }
}
