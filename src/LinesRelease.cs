/*
 * Delegate type for callbacks that receive an array of line numbers at once.
 */
namespace PocketTetris
{
    public delegate void LinesRelease(int[] lines);
}
