namespace PocketTetris
{
    /// <summary>
    /// Four cells in a row.
    /// </summary>
    public class TetriLine : TetriPiece
    {
        public TetriLine() : base(new int[,] {{1, 1, 1, 1}})
        {
        }
    }
}
