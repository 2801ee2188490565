/*
 * Turns linkifying off at 0 and on at 1.
 */
namespace PELSALIA.Millennium.TextLink
{
    public enum LinkifyTextType
    {
        Disabled = 0x0,
        Enabled = 0x1,
    }
}
