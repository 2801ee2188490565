/*
 * Each value is a single bit; All ORs the four into 0x17, leaving 0x8 unused.
 */
namespace ElroRia.Millenium.Monitoring
{
    public enum SplunkEnvironmentFilterEnum
    {
        Development = 0x1,
        QaTest = 0x2,
        PreClient = 0x4,
        Live = 0x10,
        All = Development | QaTest | PreClient | Live,
    }
}
