namespace PocketTetris
{
    /// <summary>
    /// Two by two.
    /// </summary>
    public class TetriBox : TetriPiece
    {
        public TetriBox() : base(new int[,] {{1, 1}, {1, 1}})
        {
        }
    }
}
