namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Marks an entry-list slot content that the editor's widget preview can fill.
    /// </summary>
    public interface IEditorWidgetPreviewEntryListSlotContent
    {
    }
}
