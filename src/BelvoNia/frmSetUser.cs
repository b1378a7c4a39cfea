using System;
using System.Drawing;
using System.Windows.Forms;
using InTheHand.Data.Adoce;

namespace BelvoNia
{
	/// <summary>
	/// Sets the one user that frmLogin lets in.
	/// </summary>
	public class frmSetUser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button btnSave;

		public frmSetUser()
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
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnSave = new System.Windows.Forms.Button();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = " ";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Text = "User Name:";
			// 
			// txtUserName
			// 
			this.txtUserName.Location = new System.Drawing.Point(16, 36);
			this.txtUserName.MaxLength = 50;
			this.txtUserName.Size = new System.Drawing.Size(208, 22);
			this.txtUserName.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 64);
			this.label2.Text = "Password:";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(16, 84);
			this.txtPassword.MaxLength = 50;
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(208, 22);
			this.txtPassword.Text = "";
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(84, 128);
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// frmSetUser
			// 
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtUserName);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "Set User";

		}
		#endregion

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The delete and the insert are one transaction: a failed insert keeps the old user,
			// where an empty Users table would let EldaTor in again.
			Global.Connection.Execute("Begin Transaction");
			try
			{
				Global.Connection.Execute("Delete Users");

				TeaCrypto.XTea xtea = new TeaCrypto.XTea();
				AdoceCommand com = new AdoceCommand("Insert Into Users (UserName, Password) Values(@UserName, @Password)", Global.Connection);
				com.Parameters.Add(new AdoceParameter("@UserName", txtUserName.Text));
				com.Parameters.Add(new AdoceParameter("@Password", xtea.EncryptString(txtPassword.Text)));
				com.ExecuteNonQuery();
				com.Dispose();
				Global.Connection.Execute("Commit Transaction");
			}
			catch
			{
				Global.Connection.Execute("Rollback Transaction");
				throw;
			}

			MessageBox.Show("User Saved", "Saved", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			this.Close();
		}
	}
}
