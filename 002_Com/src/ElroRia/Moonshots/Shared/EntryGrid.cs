/*
 * Entry list laid out by a GridLayoutGroup. Before entries are reused or spawned, the grid takes
 * its column count, cell size, spacing and alignment from the model.
 */
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public sealed class EntryGrid : EntryGridBase<EntryGridParameters> {}

    public abstract class EntryGridBase<T> : EntryListBase<T> where T : EntryGridParameters, new()
    {
        [UnityEngine.SerializeField]
        public GridLayoutGroup Grid;

        protected override IPromise InitializeData()
        {
            // Repeats the base top reset, since base.InitializeData is replaced here rather than
            // called.
            Container.anchoredPosition = new UnityEngine.Vector2(Container.anchoredPosition.x, 0.0f);
            Grid.constraintCount = Model.Columns;
            Grid.cellSize = Model.CellSize;
            Grid.spacing = Model.Spacing;
            Grid.childAlignment = Model.ChildAlignment;
            return InitializeEntries();
        }
    }
}
