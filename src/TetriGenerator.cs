namespace PocketTetris
{
    /// <summary>
    /// Hands the board each new piece.
    /// </summary>
    public abstract class TetriGenerator
    {
        public abstract TetriPiece GetPiece();
    }
}
