namespace PocketTetris
{
    /// <summary>
    /// The L mirrored: three in a row with one below the right end.
    /// </summary>
    public class TetriInvertL : TetriPiece
    {
        public TetriInvertL() : base(new int[,] {{1, 1, 1}, {0, 0, 1}})
        {
        }
    }
}
