using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelvoNia
{
	/// <summary>
	/// Shown at each start of an unregistered copy.
	/// </summary>
	public class frmWelcome : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOK;

		public frmWelcome()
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
			this.label1.Text = "Welcome to BelvoNia. This copy is unregistered: About > Register takes a registration code.";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(84, 128);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmWelcome
			// 
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label1);
			this.Text = "Welcome";

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
