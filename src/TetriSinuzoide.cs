/*
 * Defines the S piece as a two-by-three grid of filled cells.
 */
namespace PocketTetris
{
    /// <summary>
    /// The S.
    /// </summary>
    public class TetriSinuzoide : TetriPiece
    {
        public TetriSinuzoide() : base(new int[,] {{0, 1, 1}, {1, 1, 0}})
        {
        }
    }
}
