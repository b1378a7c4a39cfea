using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Win32;

namespace BelvoNia
{
	/// <summary>
	/// Stores the registration code where frmMain_Load checks it at the next start.
	/// </summary>
	public class frmRegister : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtCode;
		private System.Windows.Forms.Button btnRegister;

		public frmRegister()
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
			this.txtCode = new System.Windows.Forms.TextBox();
			this.btnRegister = new System.Windows.Forms.Button();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Size = new System.Drawing.Size(208, 20);
			this.label1.Text = "Registration Code:";
			// 
			// txtCode
			// 
			this.txtCode.Location = new System.Drawing.Point(16, 36);
			this.txtCode.MaxLength = 50;
			this.txtCode.Size = new System.Drawing.Size(208, 22);
			this.txtCode.Text = "";
			// 
			// btnRegister
			// 
			this.btnRegister.Location = new System.Drawing.Point(84, 72);
			this.btnRegister.Text = "Register";
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			// 
			// frmRegister
			// 
			this.Controls.Add(this.btnRegister);
			this.Controls.Add(this.txtCode);
			this.Controls.Add(this.label1);
			this.Text = "Register";

		}
		#endregion

		private void btnRegister_Click(object sender, System.EventArgs e)
		{
			RegistryKey RegGlobal = Registry.CurrentUser.CreateSubKey("\\software\\neoteksystems");
			RegGlobal.SetValue("RegistrationCodeDiary", txtCode.Text);
			RegGlobal.Close();

			MessageBox.Show("The code takes effect at the next start.", "Register", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			this.Close();
		}
	}
}
