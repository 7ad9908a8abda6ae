/*
 * Builds a Windows Forms help window with an image strip on top and a read-only, vertically
 * scrolling text box below; the instructions are only put into the text box when the form's Load
 * event fires.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace PocketTetris {
	/// <summary>
	/// Help screen describing how to play.
	/// </summary>
	public class TetrisHelp : System.Windows.Forms.Form {
		private System.Windows.Forms.TextBox htetris;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.MainMenu mainMenu1;

		public TetrisHelp() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			base.Dispose( disposing );
		}

		private void InitializeComponent() { 
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TetrisHelp));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.htetris = new System.Windows.Forms.TextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			// 
			// htetris
			// 
			this.htetris.BackColor = System.Drawing.SystemColors.Window;
			this.htetris.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular);
			this.htetris.Location = new System.Drawing.Point(0, 32);
			this.htetris.Multiline = true;
			this.htetris.ReadOnly = true;
			this.htetris.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.htetris.Size = new System.Drawing.Size(240, 240);
			this.htetris.Text = "";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 0);
			this.pictureBox1.Size = new System.Drawing.Size( 224, 32);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// TetrisHelp
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.htetris);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "How to play";
			this.Load += new System.EventHandler(this.TetrisHelp_Load);

		}


		private void TetrisHelp_Load(object sender, System.EventArgs e) {
			this.htetris.Text = "This tetris game have 3 way to move your falling piece\r\n1) " + "Move the piece using your PDA movement keys.\r\n2) By Tapping the movement buttons that appears at the bottom of the game's screen." + "\r\n3) By dragging the piece while its falling into the pit.\r\n\r\nHope you enjoy this game! ";
		}
	}
}
