/*
 * A header widget with no content to load. Its initialization resolves at once.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Consumables.Widgets {
    public sealed class ConsumablesHeader : Widget<WidgetParameters> {
        protected override IPromise InitializeData() {
            return Promise.Resolved();
        }
    }
}
