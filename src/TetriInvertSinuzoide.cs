namespace PocketTetris
{
    /// <summary>
    /// The Z, the S mirrored.
    /// </summary>
    public class TetriInvertSinuzoide : TetriPiece
    {
        public TetriInvertSinuzoide() : base(new int[,] {{1, 1, 0}, {0, 1, 1}})
        {
        }
    }
}
