/*
 * Delegate type for callbacks that receive one grid position as a row and column.
 */
namespace PocketTetris
{
    public delegate void CellAnimation(int row,int col);
}
