/*
 * An empty ItemWod subclass that gives investment entries their own distinct type.
 */
using ElroRia.Millenium.Balancing.Metadata;

namespace PELSALIA.Millennium
{
    public class InvestmentWodId : ItemWod
    {
    }
}
