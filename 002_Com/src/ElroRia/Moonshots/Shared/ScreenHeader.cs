/*
 * Header widget typed on ScreenHeaderParameters; its data step spawns nothing and resolves
 * immediately.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Shared
{
    public class ScreenHeader : Widget<ScreenHeaderParameters>
    {
        protected override IPromise InitializeData()
        {
            return Promise.Resolved();
        }
    }
}
