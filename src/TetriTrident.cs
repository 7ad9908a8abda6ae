namespace PocketTetris
{
    /// <summary>
    /// The T: three in a row with one below the middle.
    /// </summary>
    public class TetriTrident : TetriPiece
    {
        public TetriTrident() : base(new int[,] {{1, 1, 1}, {0, 1, 0}})
        {
        }
    }
}
