namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Parameters holding one item id; Set assigns it and returns this for chaining.
    /// </summary>
    public class ItemParameters : WidgetParameters
    {
        public int ItemId;

        public ItemParameters Set(int itemId)
        {
            ItemId = itemId;
            return this;
        }
    }
}
