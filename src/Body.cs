/*
 * Struct wrapping a two-dimensional int grid; the constructor keeps the given array reference
 * rather than a copy.
 */
namespace PocketTetris
{
    public struct Body
    {
        public int[,] bod;
        public Body(int[,] bod)
        {
            this.bod = bod;
        }
    }
}
