namespace ElroRia.Millenium.UnlockTree.Data
{
    /// <summary>
    /// A cell of an unlock tree's grid: X is the column, Y the row counted from zero.
    /// </summary>
    public struct UnlockTreeCoordinate
    {
        public UnlockTreeCoordinate(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
    }
}
