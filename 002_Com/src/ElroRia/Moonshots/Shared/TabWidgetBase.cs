/*
 * An empty widget taking WidgetParameters, which ScreenWithTabs uses as TabContent's slot
 * constraint.
 */
namespace ElroRia.Moonshots.Shared {
    public class TabWidgetBase : Widget<WidgetParameters> {
    }
}
