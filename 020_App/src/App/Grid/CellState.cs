/*
 * Mutable value type holding a grid cell's row, column and filled flag.
 */
namespace App.Grid
{
    public struct CellState
    {
        public int Row;

        public int Column;

        public bool IsFilled; 
    }
}
