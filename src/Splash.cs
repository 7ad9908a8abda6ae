/*
 * Borderless black centred window showing the title; its timer runs from construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PocketTetris {
	/// <summary>
	/// Title screen shown at start; it closes itself after two seconds.
	/// </summary>
	public class Splash : System.Windows.Forms.Form {
		private System.Windows.Forms.Label title;
		private System.Windows.Forms.Timer timer1;

		public Splash() {
			InitializeComponent();
		}

		private void InitializeComponent() {
			this.title = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer();
			// 
			// title
			// 
			this.title.Dock = System.Windows.Forms.DockStyle.Fill;
			this.title.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
			this.title.ForeColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.title.Text = "Tetris";
			this.title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// timer1
			// 
			this.timer1.Interval = 2000;
			this.timer1.Enabled = true;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// Splash
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(218, 264);
			this.Controls.Add(this.title);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Tetris";
		}

		private void timer1_Tick(object sender, System.EventArgs e) {
			// Disabled first so no second tick follows the close.
			timer1.Enabled = false;
			this.Close();
		}
	}
}
