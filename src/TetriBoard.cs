using System.Collections;
using System.Drawing;

namespace PocketTetris
{
    /// <summary>
    /// The pit: the landed cells, the falling piece and the next one. Points are X = column,
    /// Y = row, row 0 at the top.
    /// </summary>
    public class TetriBoard
    {
        public event CellAnimation OnFreeze;
        public event LinesRelease OnLinesRelease;
        bool[,] cells;
        TetriGenerator generator;
        TetriPiece current, next;
        // The falling piece's grid as turned so far, and the board cell of its top-left corner.
        Body body;
        int row, col;
        bool lose;

        public TetriBoard(int rows, int columns, TetriGenerator generator)
        {
            cells = new bool[rows, columns];
            this.generator = generator;
            next = generator.GetPiece();
            NextToCurrent();
        }

        public int Rows { get { return cells.GetLength(0); } }
        public int Columns { get { return cells.GetLength(1); } }
        public bool this[int r, int c] { get { return cells[r, c]; } }
        public TetriPiece CurrentPiece { get { return current; } }
        public TetriPiece NextPiece { get { return next; } }
        public bool HasLose { get { return lose; } }
        public Point[] PiecePoints { get { return Points(body, row, col); } }
        public Point[] NextPiecePoints { get { return Points(next.body, 0, 0); } }

        public bool Left()
        {
            return Move(body, row, col - 1);
        }

        public bool Right()
        {
            return Move(body, row, col + 1);
        }

        /// <summary>
        /// A quarter turn clockwise into a new grid, kept centred on the same columns.
        /// </summary>
        public bool Rotate()
        {
            int h = body.bod.GetLength(0), w = body.bod.GetLength(1);
            int[,] turned = new int[w, h];
            for (int r = 0; r < h; r++)
                for (int c = 0; c < w; c++)
                    turned[c, h - 1 - r] = body.bod[r, c];
            return Move(new Body(turned), row, col + (w - h) / 2);
        }

        public void GoDown()
        {
            while (Move(body, row + 1, col)) ;
        }

        /// <summary>
        /// One row down; a piece that cannot fall lands, full rows go and the next piece enters.
        /// </summary>
        public void Advance()
        {
            if (lose || Move(body, row + 1, col))
                return;
            foreach (Point p in PiecePoints)
            {
                cells[p.Y, p.X] = true;
                if (OnFreeze != null)
                    OnFreeze(p.Y, p.X);
            }
            ArrayList full = new ArrayList();
            for (int r = 0; r < Rows; r++)
            {
                int c = 0;
                while (c < Columns && cells[r, c])
                    c++;
                if (c < Columns)
                    continue;
                full.Add(r);
                // The rows above drop by one; they were not full, so the scan goes on below.
                for (int k = r; k > 0; k--)
                    for (c = 0; c < Columns; c++)
                        cells[k, c] = cells[k - 1, c];
                for (c = 0; c < Columns; c++)
                    cells[0, c] = false;
            }
            NextToCurrent();
            if (OnLinesRelease != null)
                OnLinesRelease((int[])full.ToArray(typeof(int)));
        }

        void NextToCurrent()
        {
            current = next;
            next = generator.GetPiece();
            body = current.body;
            row = 0;
            col = (Columns - body.bod.GetLength(1)) / 2;
            lose = !Fits(body, row, col);
        }

        bool Move(Body b, int r, int c)
        {
            if (lose || !Fits(b, r, c))
                return false;
            body = b;
            row = r;
            col = c;
            return true;
        }

        bool Fits(Body b, int r, int c)
        {
            foreach (Point p in Points(b, r, c))
                if (p.Y >= Rows || p.X < 0 || p.X >= Columns || cells[p.Y, p.X])
                    return false;
            return true;
        }

        static Point[] Points(Body b, int r, int c)
        {
            ArrayList list = new ArrayList();
            for (int i = 0; i < b.bod.GetLength(0); i++)
                for (int j = 0; j < b.bod.GetLength(1); j++)
                    if (b.bod[i, j] != 0)
                        list.Add(new Point(c + j, r + i));
            return (Point[])list.ToArray(typeof(Point));
        }
    }
}
