/*
 * Checks balancing data taken from a provider, yielding a sequence of strings.
 */
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public interface IBalancingTest
    {
        IEnumerable<string> TestWithConfig(IBalancingDataProvider dataProvider);
    }
}
