/*
 * A fixed-size window, with no minimize or maximize box, filled by one centred bold label of the
 * game's name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PocketTetris {
	/// <summary>
	/// About box with the game's name; closed by its window's close box.
	/// </summary>
	public class About : System.Windows.Forms.Form {
		private System.Windows.Forms.Label title;

		public About() {
			InitializeComponent();
		}

		private void InitializeComponent() {
			this.title = new System.Windows.Forms.Label();
			// 
			// title
			// 
			this.title.Dock = System.Windows.Forms.DockStyle.Fill;
			this.title.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.title.Text = "Tetris\r\nfor the Pocket PC";
			this.title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// About
			// 
			this.ClientSize = new System.Drawing.Size(218, 120);
			this.Controls.Add(this.title);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "About";
		}
	}
}
