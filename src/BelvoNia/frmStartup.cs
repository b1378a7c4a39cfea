using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelvoNia
{
	/// <summary>
	/// The start-up dialog, shown before login at every start.
	/// </summary>
	public class frmStartup : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOK;

		public frmStartup()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Size = new System.Drawing.Size(208, 96);
			this.label1.Text = "BelvoNia";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(84, 128);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmStartup
			// 
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label1);
			this.Text = "Startup";

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
