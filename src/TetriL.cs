namespace PocketTetris
{
    /// <summary>
    /// The L: three in a row with one below the left end.
    /// </summary>
    public class TetriL : TetriPiece
    {
        public TetriL() : base(new int[,] {{1, 1, 1}, {1, 0, 0}})
        {
        }
    }
}
