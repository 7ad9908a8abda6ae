namespace PocketTetris
{
    /// <summary>
    /// A falling piece: its shape is a Body whose non-zero cells are filled, row by row.
    /// </summary>
    public abstract class TetriPiece
    {
        public readonly Body body;
        protected TetriPiece(int[,] cells)
        {
            body = new Body(cells);
        }
    }
}
