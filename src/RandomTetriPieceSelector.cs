/*
 * Supplies pieces by picking at random, with repeats allowed, from the fixed array given at
 * construction.
 */
using System;

namespace PocketTetris
{
    public class RandomTetriPieceSelector : TetriGenerator
    {
        System.Random r = new Random();
        TetriPiece[] pieces;
        public RandomTetriPieceSelector(TetriPiece[] pieces)
        {
            if (pieces.Length >= 1)
                this.pieces = pieces;
            else throw new ArgumentException("Empty piece collection");
        }
        public override TetriPiece GetPiece()
        {
            // Next(n) returns 0 to n-1, so with three pieces each index 0, 1 or 2 is equally
            // likely.
            return pieces[r.Next(pieces.Length)];
        }
    }
}
