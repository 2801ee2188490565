namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Marks a class that can be the model of a widget.
    /// </summary>
    public interface IWidgetModel
    {
    }
}
