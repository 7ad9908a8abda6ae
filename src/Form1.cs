/*
 * Runs a falling-block game on a small Windows Forms screen. The form owns a TetriBoard created by
 * NewGame and draws every cell into the offscreen bitmap barea, which paint_area displays. Timer
 * ticks advance the piece, while keys, on-screen picture buttons and stylus drags or taps on the
 * board move, drop or rotate it. The board calls back OnFreeze for each frozen cell and
 * OnLinesRelease after a release; the latter repaints the whole grid, the preview, the score, the
 * level, the speed and the bar. NewGame must have run, which Form1_Load ensures, before any input
 * handler touches tb or areaGraphics.
 */
namespace PocketTetris {
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	using System.Threading;

	public class Form1 : System.Windows.Forms.Form {
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		/// <summary>
		/// Grid size; DrawImageOn and the mouse handlers divide the bitmap size by these to map
		/// between pixels and cells.
		/// </summary>
		private const int columns = 12;
		private const int rows = 18;
		private TetriBoard tb;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.PictureBox paint_area;
		private System.Windows.Forms.ImageList bmpSource;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
      private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.PictureBox next_img;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem13;
		/// <summary>
		/// Offscreen bitmap that holds every drawn cell; handlers draw here and then refresh
		/// paint_area to show it.
		/// </summary>
		private System.Drawing.Bitmap barea;
		private System.Windows.Forms.Label l_level;
		private System.Windows.Forms.Label l_Lines;
		private System.Windows.Forms.Label l_score;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.PictureBox left_bu;
		private System.Windows.Forms.PictureBox right_bu;
		private System.Windows.Forms.PictureBox rotate_bu;
		private System.Windows.Forms.PictureBox down_bu;
		// MEMBER VARIABLES for SOUNDS
		public static SoundPPCLibray.SoundStorage SoundS;
		/// <summary>
		/// Passed to the player after each drop and then reset to null.
		/// </summary>
		public SoundPPCLibray.MySound currentSound;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.MenuItem EnableSoundsMenuItem;
		/// <summary>
		/// Maps each piece instance of the current game to its image list entry, from 1 to 7.
		/// </summary>
		private Hashtable pieceIndex = new Hashtable();
		private SolidBrush bBlack = new SolidBrush(Color.Black);
		/// <summary>
		/// Counts OnFreeze calls so the placement sound plays on every fourth one.
		/// </summary>
		private int counter;
		/// <summary>
		/// Image list entry used for every frozen cell; nothing here changes it from 0.
		/// </summary>
		private int freezeIndex;
		private Graphics areaGraphics;
		int countLines;
		/// <summary>
		/// Number of releases that cleared lines, minus one; the -1 set by NewGame means no clear
		/// has happened yet.
		/// </summary>
		private int count_swepts;
		private int score;
		private bool paused;
		/// <summary>
		/// Indexed by the number of lines in one release, 0 through 4; for example, three lines at
		/// once add 60.
		/// </summary>
		private static int[] score_for = new int[] {0, 10, 30, 60, 100};
		/// <summary>
		/// Full bar image taken from the designer; OnLinesRelease copies a left slice of it into
		/// pictureBox2.
		/// </summary>
		private Bitmap stars;
		/// <summary>
		/// Grid cell last under the stylus during a drag.
		/// </summary>
		private Point anchor  = new Point(0,0);
		/// <summary>
		/// marked means the press landed near the piece; moving means a drag happened, so the
		/// release must not rotate.
		/// </summary>
		private bool marked;
		private bool moving;

		public Form1() {
			InitializeComponent();
			bmpSource = imageList1;
			// The bitmap matches paint_area, so mouse coordinates map directly to bitmap pixels.
			barea = new Bitmap(paint_area.Width, paint_area.Height);
			paint_area.Image = barea;
			paint_area.MouseDown += new MouseEventHandler(paint_area_MouseDown);
			paint_area.MouseMove += new MouseEventHandler(paint_area_MouseMove);
			paint_area.MouseUp   += new MouseEventHandler(paint_area_MouseUp);
			this.BackColor = Color.Black;
			stars = (Bitmap)pictureBox2.Image;
			// The shown image is replaced by a blank bitmap of the same size, so the bar starts
			// empty and can be drawn partially.
			pictureBox2.Image = new Bitmap(stars.Width, stars.Height);

			left_bu.MouseDown   += new MouseEventHandler(left_bu_MouseDown);
			right_bu.MouseDown  += new MouseEventHandler(right_bu_MouseDown);
			down_bu.MouseDown   += new MouseEventHandler(down_bu_MouseDown);
			rotate_bu.MouseDown += new MouseEventHandler(rotate_bu_MouseDown);

			// initialize the Sounds
			InitSounds();

			// PDA: remove box de fechar aplicacao pois usa keyboard
			MinimizeBox = false;
		} // Form1

		// initializes the sound storage and loads the sounds from the files
		// into the storage
		private void InitSounds() {
			// These keys are the names later looked up with SoundS[...].
			SoundS = new SoundPPCLibray.SoundStorage();
			SoundS.AddSound("blockInPlace","block_on_a_place_0.wav", false);
			SoundS.AddSound("lost", "game_over_0.wav", false);
			SoundS.AddSound("lineDisappear", "line_disappear_0.wav", false);
			SoundS.AddSound("move", "move_block(left-right)_0.wav", false);
			SoundS.AddSound("turning", "turning_block_0.wav", false);
			// A single player is stored statically and used by every handler to play or mute
			// sounds.
			SoundPPCLibray.SoundStorage.SoundPlayer = new SoundPPCLibray.SoundPlayer();
		}

		// dispose the components of Form1
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			// desaloca os recursos da memoria
			SoundS.Dispose();
			SoundPPCLibray.SoundStorage.SoundPlayer.Dispose();
		}

		/// <summary>
		/// The timer starts at 800 ms, which is the same as the level 1 interval set in
		/// OnLinesRelease.
		/// </summary>
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.EnableSoundsMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.timer1 = new System.Windows.Forms.Timer();
			this.paint_area = new System.Windows.Forms.PictureBox();
			this.next_img = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.l_level = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.l_Lines = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.l_score = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.imageList2 = new System.Windows.Forms.ImageList();
			this.left_bu = new System.Windows.Forms.PictureBox();
			this.right_bu = new System.Windows.Forms.PictureBox();
			this.rotate_bu = new System.Windows.Forms.PictureBox();
			this.down_bu = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();

			this.mainMenu1.MenuItems.Add(this.menuItem6);
			this.mainMenu1.MenuItems.Add(this.menuItem9);
			this.mainMenu1.MenuItems.Add(this.menuItem12);
			this.menuItem6.MenuItems.Add(this.menuItem7);
         this.menuItem6.MenuItems.Add(this.EnableSoundsMenuItem);
         this.menuItem6.MenuItems.Add(this.menuItem15);
			this.menuItem6.MenuItems.Add(this.menuItem8);
			this.menuItem6.Text = "Game";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			this.menuItem7.Text = "New";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			this.EnableSoundsMenuItem.Checked = true;
			this.EnableSoundsMenuItem.Text = "Play Sounds";
			this.EnableSoundsMenuItem.Click += new System.EventHandler(this.EnableSoundsMenuItem_Click);
			this.menuItem15.Text = "-";
			this.menuItem8.Text = "Exit";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			this.menuItem9.MenuItems.Add(this.menuItem10);
         this.menuItem9.MenuItems.Add(this.menuItem11);
			this.menuItem9.Text = "View";
			this.menuItem10.Checked = true;
			this.menuItem10.Text = "Classic";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
         this.menuItem11.Text = "Ball";
         this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
			this.menuItem12.MenuItems.Add(this.menuItem13);
			this.menuItem12.MenuItems.Add(this.menuItem14);
			this.menuItem12.Text = "Help";
			this.menuItem13.Text = "About";
			this.menuItem13.Click += new System.EventHandler(this.menuItem13_Click);
			this.menuItem14.Text = "How to play";
			this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
			this.menuItem1.Text = "Game";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			this.menuItem2.Text = "New";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			this.menuItem3.Text = "Exit";
			this.menuItem4.Text = "Help";
			this.menuItem5.Text = "About";
			this.timer1.Interval = 800;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// PDA: paint area
			this.paint_area.Location = new System.Drawing.Point(72, 8);
			this.paint_area.Name = "paint_area";
			this.paint_area.Size = new System.Drawing.Size(136, 200);
         this.paint_area.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// PDA: next img box
			this.next_img.Location = new System.Drawing.Point(8, 16);
			this.next_img.Name = "next_img";
			this.next_img.Size = new System.Drawing.Size(48, 56);
			// PDA: level label
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.ForeColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.label1.Location = new System.Drawing.Point(8, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 24);
			this.label1.Text = "Level";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// PDA: level number
			this.l_level.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.l_level.ForeColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.l_level.Location = new System.Drawing.Point(8, 104);
			this.l_level.Name = "l_level";
			this.l_level.Size = new System.Drawing.Size(48, 24);
			this.l_level.Text = "0";
			this.l_level.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// PDA: Lines label
			this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label3.ForeColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.label3.Location = new System.Drawing.Point(8, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 24);
			this.label3.Text = "Lines";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// PDA: Lines number
			this.l_Lines.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.l_Lines.ForeColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.l_Lines.Location = new System.Drawing.Point(8, 152);
			this.l_Lines.Name = "l_Lines";
			this.l_Lines.Size = new System.Drawing.Size(48, 24);
			this.l_Lines.Text = "0";
			this.l_Lines.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// PDA: Score label
			this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label5.ForeColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.label5.Location = new System.Drawing.Point(8, 176);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 24);
			this.label5.Text = "Score";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// PDA: Score number
			this.l_score.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.l_score.ForeColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.l_score.Location = new System.Drawing.Point(8, 200);
			this.l_score.Name = "l_score";
			this.l_score.Size = new System.Drawing.Size(48, 24);
			this.l_score.Text = "0";
			this.l_score.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// PDA: border picture
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(64, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(152, 216);
         this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// PDA: stars picture
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(8, 232);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(48, 16);
         this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// PDA: the classic imagens
			this.imageList1.Images.Clear();
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
			// PDA: the ball images
			this.imageList2.Images.Clear();
			this.imageList2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
			this.imageList2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
			this.imageList2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
			this.imageList2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
			this.imageList2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
			this.imageList2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
			this.imageList2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
			this.imageList2.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
			// PDA: left button
			this.left_bu.Image = ((System.Drawing.Image)(resources.GetObject("left_bu.Image")));
			this.left_bu.Location = new System.Drawing.Point(96, 224);
			this.left_bu.Name = "left_bu";
			this.left_bu.Size = new System.Drawing.Size(32, 32);
         this.left_bu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// PDA: right button
			this.right_bu.Image = ((System.Drawing.Image)(resources.GetObject("right_bu.Image")));
			this.right_bu.Location = new System.Drawing.Point(160, 224);
			this.right_bu.Name = "right_bu";
			this.right_bu.Size = new System.Drawing.Size(32, 32);
         this.right_bu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// PDA: rotate button
			this.rotate_bu.Image = ((System.Drawing.Image)(resources.GetObject("rotate_bu.Image")));
			this.rotate_bu.Location = new System.Drawing.Point(128, 216);
			this.rotate_bu.Name = "rotate_bu";
			this.rotate_bu.Size = new System.Drawing.Size(32, 24);
         this.rotate_bu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// PDA: down button
			this.down_bu.Image = ((System.Drawing.Image)(resources.GetObject("down_bu.Image")));
			this.down_bu.Location = new System.Drawing.Point(128, 240);
			this.down_bu.Name = "down_bu";
			this.down_bu.Size = new System.Drawing.Size(32, 24);
         this.down_bu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// PDA: form style
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(218, 264);
			// PDA: controls added
			this.Controls.Add(this.down_bu);
			this.Controls.Add(this.rotate_bu);
			this.Controls.Add(this.left_bu);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.next_img);
			this.Controls.Add(this.paint_area);
			this.Controls.Add(this.l_level);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.l_Lines);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.l_score);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.right_bu);
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Tetris";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);

		} // InitializeComponent

		/// <summary>
		/// Builds fresh pieces and a board, wires the board callbacks, clears both bitmaps, resets
		/// the counters and starts the timer.
		/// </summary>
		private void NewGame() {
			// PDA: the pieces
			TetriPiece[] pieces = new TetriPiece[7] {
				new TetriLine(),
				new TetriL(),
				new TetriSinuzoide(),
				new TetriTrident(),
				new TetriBox(),
				new TetriInvertSinuzoide(),
				new TetriInvertL()
			};
			// add the pieces to the pieceIndex hashtable
			for (int i = 0; i < pieces.Length; i++) {
				// Piece images start at entry 1, leaving entry 0 for frozen cells while
				// freezeIndex is 0.
				pieceIndex[pieces[i]] = i + 1;
			}
			RandomTetriPieceSelector ps = new RandomTetriPieceSelector(pieces);
			tb = new TetriBoard(rows, columns, ps);
			tb.OnFreeze += new CellAnimation(OnFreeze);
			tb.OnLinesRelease += new LinesRelease(OnLinesRelease);
			// Handlers dispose this Graphics and create a new one before each redraw.
			areaGraphics = Graphics.FromImage(barea);
			areaGraphics.Clear(Color.Black);
			Bitmap bmp = new Bitmap(next_img.Width, next_img.Height);
			Graphics.FromImage(bmp).Clear(Color.Black);
			next_img.Image = bmp;

			score = 0;

			l_score.Text = score + "";
			count_swepts = -1;
			countLines = 0;
			l_Lines.Text = countLines.ToString();
			// An empty release redraws the whole board and the next-piece preview without scoring
			// or counting a clear, and sets level, speed and bar from the counts just reset.
			OnLinesRelease(new int[0]);
			paint_area.Refresh();
			// Enabling the timer comes last, so no tick runs before the board and bitmaps are
			// ready.
			timer1.Enabled = true;
		}

		static void Main() {
			Application.Run(new Form1());
		}

		private void DrawImageOn(Graphics gr, int r, int c, Image img) {
			// Each cell edge is scaled separately, so cells tile the bitmap without gaps. With
			// width 136 and 12 columns, column 0 spans 0 to 11 and column 11 spans 124 to 136, so
			// it is 12 pixels wide.
			Rectangle dstRect = new Rectangle((barea.Width*c)/columns, (barea.Height*r)/rows,
				(barea.Width*(c+1))/columns - (barea.Width*c)/columns,
				(barea.Height*(r+1))/rows - (barea.Height*r)/rows
				);
			// A null image paints the cell black; callers use this to erase the piece's old
			// position.
			if (img == null) {
				gr.FillRectangle(bBlack, dstRect);
			} else {
				Rectangle srcRect = new Rectangle(0,0, img.Width, img.Height);
				gr.DrawImage(img, dstRect, srcRect, GraphicsUnit.Pixel);
			}
		}

		/// <summary>
		/// Board callback for each cell that becomes frozen; it draws the frozen image into barea.
		/// </summary>
		private void OnFreeze(int r, int c) {
			DrawImageOn(areaGraphics, r, c, bmpSource.Images[freezeIndex]);
			// play the blockInPlacement soung from time to time
			counter++;
			if (counter == 4) {
				SoundPPCLibray.SoundStorage.SoundPlayer.Play(SoundS["blockInPlace"]);
				counter = 0;
			}
		}

		/// <summary>
		/// Repaints every board cell from tb rather than only the cleared rows, so it also serves
		/// as a full redraw when given an empty array.
		/// </summary>
		private void OnLinesRelease(int[] lines) {
			int r, c;
			for (r = 0; r < tb.Rows; r++) {
				for (c = 0; c < tb.Columns; c++) {
					if (tb[r,c]) {
						DrawImageOn(areaGraphics, r, c, bmpSource.Images[freezeIndex]);
					} else {
						DrawImageOn(areaGraphics, r, c, null);
					}
				}
			}

			Graphics gr = Graphics.FromImage(next_img.Image);
			gr.Clear(Color.Black);
			// The preview shows the next piece's points drawn with that piece's own image.
			DrawImages(gr, tb.NextPiecePoints, bmpSource.Images[(int)pieceIndex[tb.NextPiece]]);
			next_img.Refresh();
			gr.Dispose();

			score += score_for[lines.Length];

			// PDA: to swepts increment
			if (lines.Length > 0) {
				// Only releases that contain lines count as sweeps and play the clear sound.
				count_swepts++;
				SoundPPCLibray.SoundStorage.SoundPlayer.Play(SoundS["lineDisappear"]);
			}

			countLines += lines.Length;
			l_score.Text = score + "";

			// PDA: change the level.
			l_level.Text = countLines/20 + 1 + "";
			int lvl = countLines/20 + 1;

			// Each level cuts 50 ms, so level 3 gives 700 ms. From level 17 the formula reaches 0
			// or below, and the interval is then held at 50 ms.
			int new_interval = 800 - (lvl-1)*50;
			timer1.Interval = (new_interval > 0)?new_interval:50;

			l_Lines.Text = countLines + "";

			// The bar fills by the average number of lines per clearing release, divided by four.
			// For example, 6 lines over 3 releases gives count_swepts 2, and 6/(3*4) = 0.5, so the
			// bar is half wide.
			float stars_ratio = (count_swepts < 0)?0:countLines/((count_swepts+1)*4.0F);
			gr = Graphics.FromImage(pictureBox2.Image);
			gr.Clear(Color.Black);
			Rectangle rect = new Rectangle(0,0, (int)(stars.Width*stars_ratio), stars.Height);
			// The same rectangle is used for source and destination, so the bar image is cropped
			// rather than scaled.
			gr.DrawImage(stars, rect, rect, GraphicsUnit.Pixel);
			pictureBox2.Refresh();
			gr.Dispose();
		}

		private void Lose() {
			SoundPPCLibray.SoundStorage.SoundPlayer.Play(SoundS["lost"]);
			MessageBox.Show("Game Over");
		}

		/// <summary>
		/// Point X is the column and Y is the row, so they are swapped into DrawImageOn's (row,
		/// column) order.
		/// </summary>
		public void DrawImages(Graphics gr, Point[] p, Image img) {
			for (int i = 0; i < p.Length; i++)
				DrawImageOn(gr, p[i].Y, p[i].X, img);
		}

		/// <summary>
		/// The old piece is erased before Advance, so frozen cells and releases drawn by callbacks
		/// during Advance are not overwritten afterwards. The piece is then drawn at its new
		/// points, which may belong to a newly spawned piece.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e) {
			areaGraphics.Dispose();
			areaGraphics = Graphics.FromImage(barea);
			Point[] p = tb.PiecePoints;
			DrawImages(areaGraphics, p, null);
			tb.Advance();
			p = tb.PiecePoints;
			DrawImages(areaGraphics, p, bmpSource.Images[(int)pieceIndex[tb.CurrentPiece]]);
			paint_area.Image = barea;
			paint_area.Refresh();
			// Stopping the timer first prevents further ticks while the game-over box is shown.
			if (tb.HasLose) {
				timer1.Enabled = false;
				Lose();
			}
		}

		private void menuItem2_Click(object sender, System.EventArgs e) {
			NewGame();
		}

		private void menuItem1_Click(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// The splash is modal, so NewGame runs only after it closes.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e) {
			Splash spl = new Splash();
			spl.ShowDialog();
			NewGame();
		}

		/// <summary>
		/// Return pauses. Any arrow key unpauses and acts, since Left, Up, Right and Down are
		/// consecutive Keys values.
		/// </summary>
		private void Form1_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				paused = true;
				timer1.Enabled = false;
			}

			if (tb.HasLose == false) {
				if ((e.KeyCode >= Keys.Left) && (e.KeyCode <= Keys.Down)) {
					if (paused == true) {
						paused = false;
						timer1.Enabled = true;
					}
					areaGraphics.Dispose();
					areaGraphics = Graphics.FromImage(barea);
					Point[] p = tb.PiecePoints;
					DrawImages(areaGraphics, p, null);

					// Only left and right moves set this; rotation plays its own sound when Rotate
					// reports success.
					bool changed = false;

					if (e.KeyCode == Keys.Up) {
						if (tb.Rotate())
							SoundPPCLibray.SoundStorage.SoundPlayer.Play(SoundS["turning"]);
					}

					if (e.KeyCode == Keys.Left) {
						changed = tb.Left();
					}

					if (e.KeyCode == Keys.Right) {
						changed = tb.Right();
					}

					if (e.KeyCode == Keys.Down) {
						tb.GoDown();
					}

					// play the move sound only if the piece moved.
					if (changed) {
						SoundPPCLibray.SoundStorage.SoundPlayer.Play(SoundS["move"]);
					}

					p = tb.PiecePoints;
					DrawImages(areaGraphics, p, bmpSource.Images[(int)pieceIndex[tb.CurrentPiece]]);
					paint_area.Image = barea;
					paint_area.Refresh();

					// tocar o som para descida rápida
					SoundPPCLibray.SoundStorage.SoundPlayer.Play(currentSound, false);
					currentSound = null;
				}
			}
		}

		/// <summary>
		/// Clicking the Game menu starts a new game, the same as New.
		/// </summary>
		private void menuItem6_Click(object sender, System.EventArgs e) {
			NewGame();
		}

		/// <summary>
		/// After switching image sets, an empty release redraws all board cells. The current piece
		/// is then drawn on top, because OnLinesRelease draws only board cells.
		/// </summary>
		private void menuItem10_Click(object sender, System.EventArgs e) {
			menuItem11.Checked = false;
			menuItem10.Checked = true;
			bmpSource = imageList1;
			areaGraphics.Dispose();
			areaGraphics = Graphics.FromImage(barea);
			OnLinesRelease(new int[0]);
			DrawImages(areaGraphics, tb.PiecePoints, bmpSource.Images[(int)pieceIndex[tb.CurrentPiece]]);
			paint_area.Refresh();
		}

		private void menuItem11_Click(object sender, System.EventArgs e) {
			menuItem10.Checked = false;
			menuItem11.Checked = true;
			bmpSource = imageList2;
			areaGraphics.Dispose();
			areaGraphics = Graphics.FromImage(barea);
			OnLinesRelease(new int[0]);
			DrawImages(areaGraphics, tb.PiecePoints, bmpSource.Images[(int)pieceIndex[tb.CurrentPiece]]);
			paint_area.Refresh();
		}

		private void menuItem13_Click(object sender, System.EventArgs e) {
			// Stops the game while the modal box is open, then restores whether it was running.
			bool running = timer1.Enabled;
			timer1.Enabled = false;
         About ab = new About();
			ab.ShowDialog();
			ab = null;
			GC.Collect();
			timer1.Enabled = running;
		}

		private void menuItem7_Click(object sender, System.EventArgs e) {
			NewGame();
		}

		private void menuItem8_Click(object sender, System.EventArgs e) {
			// The window closes only when the user answers Yes.
			if (MessageBox.Show("Are you sure you want to exit?", "Exit",
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				this.Close();
		}

		private void menuItem14_Click(object sender, System.EventArgs e) {
			bool running = timer1.Enabled;
			timer1.Enabled = false;
			TetrisHelp th = new TetrisHelp();
			th.ShowDialog();
			th = null;
			GC.Collect();
			timer1.Enabled = running;
		}

		// MINHAS FUNCOES
		private int MinPieceX {
			get {
				int min = 1000;
				for (int i = 0; i < tb.PiecePoints.Length; i++) {
					min = Math.Min(min, tb.PiecePoints[i].X);
				}
				return min;
			}
		}
		private int MaxPieceX {
			get {
				int max = 0;
				for (int i = 0; i < tb.PiecePoints.Length; i++) {
					max = Math.Max(max, tb.PiecePoints[i].X);
				}
				return max;
			}
		}
		// PE: (x, y) - ponto clicado
		// PS: TRUE caso (x, y) esta sobre a peca, FALSE caso contrario
		public bool ClickOnPiece(int x, int y) {
			for (int i = 0; i < tb.PiecePoints.Length; i++) {
				if ( (Math.Abs(x - tb.PiecePoints[i].X) <= 1) &&
					  (Math.Abs(y - tb.PiecePoints[i].Y) <= 1) ) {
					return true;
				}
			}
			return false;
		}

		private void paint_area_MouseDown(object sender, MouseEventArgs e) {
			// Cells are found by integer division here. Edge pixels can land one cell off compared
			// with DrawImageOn's scaled edges.
			int cell_width = barea.Width/columns;
			int cell_height = barea.Height/rows;
			if ((tb.HasLose == false) && ClickOnPiece(e.X/cell_width, e.Y/cell_height)) {
				anchor.X = e.X/cell_width;
				anchor.Y = e.Y/cell_height;
				marked = true;
			}
		}

		private void paint_area_MouseMove(object sender, MouseEventArgs e) {
			int cell_width = barea.Width/columns;
			int cell_height = barea.Height/rows;
			if (marked && (tb.HasLose == false)) {
				moving = true;
				if (paused == true) {
					paused = false;
					timer1.Enabled = true;
				}
				areaGraphics.Dispose();
				areaGraphics = Graphics.FromImage(barea);
				Point[] p = tb.PiecePoints;
				DrawImages(areaGraphics, p, null);

				// The piece takes one Left or Right step per cell the stylus crossed; for example,
				// moving from column 5 to column 2 calls Left three times.
				if ((e.X/cell_width) < anchor.X) {
					for (int i = 0; i < (anchor.X - e.X/cell_width); i++) {
						tb.Left();
					}
				} else if ((e.X/cell_width) > anchor.X) {
					for (int i = 0; i < (e.X/cell_width - anchor.X); i++) {
						tb.Right();
					}
				}
				// The anchor follows the stylus even if the board rejected some steps.
				anchor.X = e.X/cell_width;
				anchor.Y = e.Y/cell_height;

				p = tb.PiecePoints;
				DrawImages(areaGraphics, p, bmpSource.Images[(int)pieceIndex[tb.CurrentPiece]]);

				paint_area.Image = barea;
				paint_area.Refresh();
			}
		}

		private void paint_area_MouseUp(object sender, MouseEventArgs e) {
			// A press and release with no drag in between rotates the piece.
			if (marked && (moving == false) && (tb.HasLose == false)) {
				moving = true;
				if (paused == true) {
					paused = false;
					timer1.Enabled = true;
				}
				areaGraphics.Dispose();
				areaGraphics = Graphics.FromImage(barea);
				Point[] p = tb.PiecePoints;
				DrawImages(areaGraphics, p, null);
				tb.Rotate();
				p = tb.PiecePoints;
				DrawImages(areaGraphics, p, bmpSource.Images[(int)pieceIndex[tb.CurrentPiece]]);
				paint_area.Image = barea;
				paint_area.Refresh();
			}
			// Both flags are cleared on every release so the next press starts fresh.
			marked = false;
			moving = false;
		}

		/// <summary>
		/// Unlike the key handler, this plays the move sound even if the board refuses the move.
		/// </summary>
		private void left_bu_MouseDown(object sender, MouseEventArgs e) {
			if (tb.HasLose == false) {
				if (paused == true) {
					paused = false;
					timer1.Enabled = true;
				}
				areaGraphics.Dispose();
				areaGraphics = Graphics.FromImage(barea);
				Point[] p = tb.PiecePoints;
				DrawImages(areaGraphics, p, null);
				tb.Left();
				SoundPPCLibray.SoundStorage.SoundPlayer.Play(SoundS["move"]);
				p = tb.PiecePoints;
				DrawImages(areaGraphics, p, bmpSource.Images[(int)pieceIndex[tb.CurrentPiece]]);
				paint_area.Image = barea;
				paint_area.Refresh();
			}
		}

		private void right_bu_MouseDown(object sender, MouseEventArgs e) {
			if (tb.HasLose == false) {
				if (paused == true) {
					paused = false;
					timer1.Enabled = true;
				}
				areaGraphics.Dispose();
				areaGraphics = Graphics.FromImage(barea);
				Point[] p = tb.PiecePoints;
				DrawImages(areaGraphics, p, null);
				tb.Right();
				SoundPPCLibray.SoundStorage.SoundPlayer.Play(SoundS["move"]);
				p = tb.PiecePoints;
				DrawImages(areaGraphics, p, bmpSource.Images[(int)pieceIndex[tb.CurrentPiece]]);
				paint_area.Image = barea;
				paint_area.Refresh();
			}
		}

		/// <summary>
		/// This drops the piece via GoDown with the same erase and redraw sequence as the other
		/// buttons.
		/// </summary>
		private void down_bu_MouseDown(object sender, MouseEventArgs e) {
			if (tb.HasLose == false) {
				if (paused == true) {
					paused = false;
					timer1.Enabled = true;
				}
				areaGraphics.Dispose();
				areaGraphics = Graphics.FromImage(barea);
				Point[] p = tb.PiecePoints;
				DrawImages(areaGraphics, p, null);
				tb.GoDown();
				p = tb.PiecePoints;
				DrawImages(areaGraphics, p, bmpSource.Images[(int)pieceIndex[tb.CurrentPiece]]);
				paint_area.Image = barea;
				paint_area.Refresh();

				// tocar o som para descida rápida
				SoundPPCLibray.SoundStorage.SoundPlayer.Play(currentSound, false);
				currentSound = null;
			}
		}

		private void rotate_bu_MouseDown(object sender, MouseEventArgs e) {
			if (tb.HasLose == false) {
				if (paused == true) {
					paused = false;
					timer1.Enabled = true;
				}
				areaGraphics.Dispose();
				areaGraphics = Graphics.FromImage(barea);
				Point[] p = tb.PiecePoints;
				DrawImages(areaGraphics, p, null);
				tb.Rotate();
				p = tb.PiecePoints;
				DrawImages(areaGraphics, p, bmpSource.Images[(int)pieceIndex[tb.CurrentPiece]]);
				paint_area.Image = barea;
				paint_area.Refresh();
				SoundPPCLibray.SoundStorage.SoundPlayer.Play(SoundS["turning"]);
			}
		}

		private void Form1_Closing(object sender, CancelEventArgs e) {
			// desaloca os recursos da memoria
			SoundS.Dispose();
			SoundPPCLibray.SoundStorage.SoundPlayer.Dispose();
		}

		private void EnableSoundsMenuItem_Click(object sender, EventArgs e) {
			// Flips the check mark, then sets Mute to the opposite of the new state. For example,
			// a checked item becomes unchecked, so Mute becomes true.
			SoundPPCLibray.SoundStorage.SoundPlayer.Mute =
				!(EnableSoundsMenuItem.Checked = !EnableSoundsMenuItem.Checked);
		}
	} // Form1
} // PocketTetris
