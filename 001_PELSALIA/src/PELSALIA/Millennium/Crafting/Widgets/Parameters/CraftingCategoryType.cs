namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    /// <summary>
    /// Category of an entry displayed in the crafting widgets.
    /// </summary>
    public enum CraftingCategoryType
    {
        /// <summary>
        /// None is the default value for an entry with no category.
        /// </summary>
        None,
        MaterialCrate,
        MaterialFamily,
        Inventory,
        InventorySlot,
        InventoryCrate
    }
}
