/*
 * Drives Form1 through reflection: each test starts a game, invokes a private handler as its event
 * would, then reads private fields such as the board, labels, timer and bitmaps. Members are found
 * by name, so renaming one in Form1 breaks these tests only at run time. Tests share the static
 * sound player and the open-forms list, so they run one at a time.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PocketTetris;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Form1's handlers are private: each test calls them as their events would.
public class Form1Tests : IDisposable
{
    /// <summary>
    /// Either visibility, instance members only.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    Form1 f = new Form1();

    // The timer is no component of the form, so it would go on ticking after the form is gone.
    public void Dispose()
    {
        Get<Timer>(f, "timer1").Enabled = false;
        f.Dispose();
    }

    static object Call(object o, string name, params object[] args)
    {
        // A method name that is overloaded makes GetMethod throw.
        return o.GetType().GetMethod(name, Any).Invoke(o, args);
    }

    static T Get<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, Any).GetValue(o);
    }

    object Call(string name, params object[] args) { return Call(f, name, args); }
    TetriBoard Board { get { return Get<TetriBoard>(f, "tb"); } }
    /// <summary>
    /// Columns in PiecePoints order, so reads before and after a move compare cell by cell.
    /// </summary>
    int[] Columns { get { return Board.PiecePoints.Select(p => p.X).ToArray(); } }
    int[] Rows { get { return Board.PiecePoints.Select(p => p.Y).ToArray(); } }
    static MouseEventArgs Mouse(int x, int y) { return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0); }
    static KeyEventArgs Key(Keys key) { return new KeyEventArgs(key); }

    // A new game whose falling piece changes when turned.
    void NewGame()
    {
        do Call("NewGame"); while (Board.CurrentPiece is TetriBox);
    }

    [Fact]
    public void StartShowsTheSplashThenRunsANewGame()
    {
        // Once Show returns the splash must be gone, the timer running and a piece dealt.
        f.Show();
        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is Splash);
        Assert.True(Get<Timer>(f, "timer1").Enabled);
        Assert.NotEmpty(Board.PiecePoints);
        Point p = Board.NextPiecePoints[0];
        var preview = (Bitmap)Get<PictureBox>(f, "next_img").Image;
        // Preview cells are 11 pixels; +5 samples a cell's middle, so column 1, row 0 is read at
        // (16, 5).
        Assert.NotEqual(Color.Black.ToArgb(), preview.GetPixel(p.X * 11 + 5, p.Y * 11 + 5).ToArgb());
    }

    [Fact]
    public void ATickMovesThePieceDownAndLandsIt()
    {
        NewGame();
        var rows = Rows;
        // One tick moves every cell down one row.
        Call("timer1_Tick", f, null);
        Assert.Equal(rows.Select(r => r + 1), Rows);
        Call("Form1_KeyDown", f, Key(Keys.Down));
        var landing = Board.PiecePoints;
        // Down dropped the piece, so this tick lands it and a new piece starts at row 0.
        Call("timer1_Tick", f, null);
        Assert.All(landing, p => Assert.True(Board[p.Y, p.X]));
        Assert.Equal(0, Rows.Min());
    }

    [Fact]
    public void ArrowsMoveThePieceAndReturnPausesUntilAnArrow()
    {
        NewGame();
        var cols = Columns;
        Call("Form1_KeyDown", f, Key(Keys.Left));
        Assert.Equal(cols.Select(c => c - 1), Columns);
        // Return stops the timer; an arrow restarts it and still moves.
        Call("Form1_KeyDown", f, Key(Keys.Return));
        Assert.False(Get<Timer>(f, "timer1").Enabled);
        Call("Form1_KeyDown", f, Key(Keys.Right));
        Assert.True(Get<Timer>(f, "timer1").Enabled);
        Assert.Equal(cols, Columns);
    }

    [Fact]
    public void DraggingThePieceMovesItAndTappingTurnsIt()
    {
        NewGame();
        var cols = Columns;
        Point p = Board.PiecePoints[0];
        // Middle of the first cell; a 22-pixel drag is two columns.
        int x = p.X * 11 + 5, y = p.Y * 11 + 5;
        Call("paint_area_MouseDown", f, Mouse(x, y));
        Call("paint_area_MouseMove", f, Mouse(x + 22, y));
        Call("paint_area_MouseUp", f, Mouse(x + 22, y));
        Assert.Equal(cols.Select(c => c + 2), Columns);
        var before = Board.PiecePoints;
        // Press and release with no move is a tap, which turns the piece.
        Call("paint_area_MouseDown", f, Mouse(x + 22, y));
        Call("paint_area_MouseUp", f, Mouse(x + 22, y));
        Assert.NotEqual(before, Board.PiecePoints);
    }

    [Fact]
    public void OnScreenButtonsMoveTurnAndDrop()
    {
        NewGame();
        var cols = Columns;
        Call("left_bu_MouseDown", f, Mouse(0, 0));
        Assert.Equal(cols.Select(c => c - 1), Columns);
        Call("right_bu_MouseDown", f, Mouse(0, 0));
        Assert.Equal(cols, Columns);
        var before = Board.PiecePoints;
        Call("rotate_bu_MouseDown", f, Mouse(0, 0));
        Assert.NotEqual(before, Board.PiecePoints);
        Call("down_bu_MouseDown", f, Mouse(0, 0));
        // Dropped to the bottom row, 17.
        Assert.Equal(17, Rows.Max());
    }

    [Fact]
    public void ClearsScoreCountLinesRaiseTheLevelAndFillTheBar()
    {
        NewGame();
        Call("OnLinesRelease", new[] { 16, 17 });
        // Two lines score 30; the five four-line clears add 500, giving 530.
        Assert.Equal("30", Get<Label>(f, "l_score").Text);
        Assert.Equal("2", Get<Label>(f, "l_Lines").Text);
        var bar = (Bitmap)Get<PictureBox>(f, "pictureBox2").Image;
        // After two lines the bar's fill ends between x 23 and 24.
        Assert.NotEqual(Color.Black.ToArgb(), bar.GetPixel(23, 8).ToArgb());
        Assert.Equal(Color.Black.ToArgb(), bar.GetPixel(24, 8).ToArgb());
        for (int i = 0; i < 5; i++) Call("OnLinesRelease", new[] { 14, 15, 16, 17 });
        Assert.Equal("530", Get<Label>(f, "l_score").Text);
        // With 22 lines, level 2 shortens the tick from 800 to 750 ms.
        Assert.Equal("2", Get<Label>(f, "l_level").Text);
        Assert.Equal(750, Get<Timer>(f, "timer1").Interval);
        Call("NewGame");
        Assert.Equal("1", Get<Label>(f, "l_level").Text);
        Assert.Equal(800, Get<Timer>(f, "timer1").Interval);
        // bar was read before NewGame, so the reset must clear that same bitmap.
        Assert.Equal(Color.Black.ToArgb(), bar.GetPixel(0, 8).ToArgb());
    }

    [Fact]
    public void AboutAndHowToPlayResumeOnlyARunningGame()
    {
        NewGame();
        var timer = Get<Timer>(f, "timer1");
        // Closes any open About or TetrisHelp window whenever the message loop idles, so a dialog
        // running its own loop ends and the handler returns.
        EventHandler close = (s, e) => Application.OpenForms.Cast<Form>()
            .Where(d => d is About || d is TetrisHelp).ToList().ForEach(d => d.Close());
        Application.Idle += close;
        foreach (string item in new[] { "menuItem13_Click", "menuItem14_Click" })
        {
            Call(item, f, null);
            Assert.True(timer.Enabled);
            // Paused by Return, the game must stay paused after the dialog; Left resumes it for
            // the next item.
            Call("Form1_KeyDown", f, Key(Keys.Return));
            Call(item, f, null);
            Assert.False(timer.Enabled);
            Call("Form1_KeyDown", f, Key(Keys.Left));
        }
        Application.Idle -= close;
    }

    [Fact]
    public void ViewMenuSwitchesTheCellSet()
    {
        NewGame();
        Point p = Board.PiecePoints[0];
        // Maps the piece to its picture's index in the image lists.
        int index = (int)Get<System.Collections.Hashtable>(f, "pieceIndex")[Board.CurrentPiece];
        var board = Get<Bitmap>(f, "barea");
        foreach (var view in new[] { new { Item = "menuItem11", Set = "imageList2", Other = "menuItem10" },
                                      new { Item = "menuItem10", Set = "imageList1", Other = "menuItem11" } })
        {
            Call(view.Item + "_Click", f, null);
            var cell = (Bitmap)Get<ImageList>(f, view.Set).Images[index];
            // Column c begins at 136·c/12 of the board bitmap, row r at 200·r/18; column 5 gives
            // 56, read at 61.
            Assert.Equal(cell.GetPixel(6, 6), board.GetPixel(136 * p.X / 12 + 5, 200 * p.Y / 18 + 5));
            Assert.True(Get<MenuItem>(f, view.Item).Checked);
            Assert.False(Get<MenuItem>(f, view.Other).Checked);
        }
    }

    [Fact]
    public void PlaySoundsMutesAndUnmutes()
    {
        var item = Get<MenuItem>(f, "EnableSoundsMenuItem");
        // Each click flips the check mark and the static player's Mute, which must already exist.
        Call("EnableSoundsMenuItem_Click", f, null);
        Assert.False(item.Checked);
        Assert.True(SoundPPCLibray.SoundStorage.SoundPlayer.Mute);
        Call("EnableSoundsMenuItem_Click", f, null);
        Assert.True(item.Checked);
        Assert.False(SoundPPCLibray.SoundStorage.SoundPlayer.Mute);
    }

    [Fact]
    public void HowToPlayLoadsItsText()
    {
        using (var help = new TetrisHelp())
        {
            help.Show();
            // The text is loaded when the help is shown.
            Assert.Contains("dragging the piece", Get<TextBox>(help, "htetris").Text);
        }
    }
}
