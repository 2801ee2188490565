/*
 * Empty base model for the screen parameters that the open and preload events carry.
 */
namespace ElroRia.Moonshots.Shared
{
    public class ScreenParameters : IWidgetModel
    { }
}
