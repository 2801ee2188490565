namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Names a widget model type in a SlotConstrain: the slot takes any widget whose model is a T.
    /// </summary>
    public interface IUseWidgetModel<T> where T : IWidgetModel
    {
    }
}
