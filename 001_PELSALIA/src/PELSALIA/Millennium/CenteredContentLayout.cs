namespace PELSALIA.Millennium
{
    using ElroRia.Moonshots.Shared;

    /// <summary>
    /// The layout that centres a screen's content, the slot parent of such screens.
    /// </summary>
    public class CenteredContentLayout : ModularLayout
    {
    }
}
