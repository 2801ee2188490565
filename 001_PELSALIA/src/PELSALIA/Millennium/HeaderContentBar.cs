namespace PELSALIA.Millennium
{
    using ElroRia.Moonshots.Shared;

    /// <summary>
    /// The layout of a screen's header bar, the slot parent of header widgets.
    /// </summary>
    public class HeaderContentBar : ModularLayout
    {
    }
}
