/*
 * Exposes a read-only Affixes instance from any implementing type.
 */
namespace PELSALIA.Millennium
{
    public interface IAffixesHolder
    {
        Affixes Affixes { get; }
    }
}
