/*
 * Checks TetriBoard on an 18-row, 12-column pit fed by a selector given a single piece; the tests
 * expect each piece dealt to have that shape. Drop lands one piece and returns the rows it
 * released.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PocketTetris;
using Xunit;

public class TetriBoardTests
{
    static TetriBoard Board(TetriPiece piece)
    {
        return new TetriBoard(18, 12, new RandomTetriPieceSelector(new[] { piece }));
    }

    // Shifts the piece by whole columns, drops it and lands it; returns the rows released.
    static int[] Drop(TetriBoard b, int shift)
    {
        int[] released = null;
        LinesRelease h = lines => released = lines;
        b.OnLinesRelease += h;
        for (; shift < 0; shift++) b.Left();
        for (; shift > 0; shift--) b.Right();
        b.GoDown();
        b.Advance();
        b.OnLinesRelease -= h;
        return released;
    }

    [Fact]
    public void TurnsAreQuarterTurnsAndMovesAndTurnsStopAtWallsAndLandedCells()
    {
        var b = Board(new TetriL());
        Assert.True(b.Rotate());
        // The L spawns at column (12 − 3) / 2 = 4; its 2×3 grid turns to 3×2, shifted by (3 − 2) /
        // 2 = 0, giving these cells.
        Assert.Equal(new[] { new Point(4, 0), new Point(5, 0), new Point(5, 1), new Point(5, 2) }, b.PiecePoints);

        var line = new TetriLine();
        b = Board(line);
        for (int i = 0; i < 4; i++) Assert.True(b.Left());
        Assert.False(b.Left());
        Assert.True(b.Rotate());             // upright in column 1
        Assert.True(b.Left());
        // Turning flat again shifts by (1 − 4) / 2, which C# truncates to −1, so column 0 would
        // become −1.
        Assert.False(b.Rotate());            // would stick out of the left wall
        // Rotate builds a new grid, leaving the piece's own body four wide.
        Assert.Equal(4, line.body.bod.GetLength(1));
        b.GoDown();
        b.Advance();                         // lands in column 0, rows 14-17
        Assert.True(b.Rotate());
        b.GoDown();                          // upright in column 5, rows 14-17
        for (int i = 0; i < 4; i++) Assert.True(b.Left());
        Assert.False(b.Left());
        // Flat at row 14 from column 0 would overlap the landed line.
        Assert.False(b.Rotate());
    }

    [Fact]
    public void LandingFreezesEachCellAndReleasesNoLine()
    {
        var b = Board(new TetriBox());
        var frozen = new List<Point>();
        int[] released = null;
        b.OnFreeze += (r, c) => frozen.Add(new Point(c, r));
        b.OnLinesRelease += lines => released = lines;
        b.GoDown();
        Assert.Empty(frozen);
        b.Advance();
        Assert.Equal(new[] { new Point(5, 16), new Point(6, 16), new Point(5, 17), new Point(6, 17) }, frozen);
        // With no full row the event still fires, with an empty array.
        Assert.Empty(released);
        Assert.True(b[17, 5]);
        Assert.Equal(0, b.PiecePoints.Min(p => p.Y));
    }

    [Fact]
    public void FullRowsAreRemovedAndTheRowsAboveDrop()
    {
        var b = Board(new TetriLine());
        foreach (int shift in new[] { -4, -4, 0 }) Assert.Empty(Drop(b, shift));
        // Columns 8–11 fill row 17 only; the second line, on row 16, drops into row 17.
        Assert.Equal(new[] { 17 }, Drop(b, 4));
        Assert.True(b[17, 0] && b[17, 3]);
        Assert.False(b[17, 4] || b[16, 0]);

        b = Board(new TetriBox());
        foreach (int shift in new[] { -5, -5, -3, -1, 1, 3 }) Assert.Empty(Drop(b, shift));
        // Rows 16 and 17 fill together, and the stacked box on columns 0–1 falls two rows.
        Assert.Equal(new[] { 16, 17 }, Drop(b, 5));
        Assert.True(b[16, 0] && b[17, 1]);
        Assert.False(b[17, 2] || b[15, 0]);
    }

    [Fact]
    public void APieceThatCannotEnterLosesAndTheBoardStops()
    {
        var b = Board(new TetriBox());
        int drops = 0;
        while (!b.HasLose && drops < 20)
        {
            Drop(b, 0);
            drops++;
        }
        // Each box adds two rows to columns 5–6, so after nine the next cannot enter.
        Assert.Equal(9, drops);
        int frozen = 0;
        b.OnFreeze += (r, c) => frozen++;
        b.Advance();
        Assert.Equal(0, frozen);
    }

    [Fact]
    public void SelectorRefusesAnEmptySet()
    {
        Assert.Throws<ArgumentException>(() => new RandomTetriPieceSelector(new TetriPiece[0]));
    }
}
