/*
 * A login dialog that reports its outcome through DialogResult: OK after a successful check, or
 * Cancel from the Cancel button. On load it fills the user name from the saved last-user-name
 * setting and puts focus on the password box. Login reads the first row of Users and compares the
 * typed name and the XTea-decrypted stored password against it. If Users has no rows, only the
 * built-in default name is accepted and the password box is not read. After a success, the typed
 * name is saved for the next login.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using InTheHand.Data.Adoce;

namespace BelvoNia
{
	/// <summary>
	/// Summary description for frmLogin.
	/// </summary>
	public class frmLogin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtLoginName;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.Button btnLogin;
		public frmLogin()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtLoginName = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnLogin = new System.Windows.Forms.Button();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Text = "User Name:";
			// 
			// txtLoginName
			// 
			this.txtLoginName.Location = new System.Drawing.Point(16, 36);
			this.txtLoginName.MaxLength = 50;
			this.txtLoginName.Size = new System.Drawing.Size(208, 22);
			this.txtLoginName.Text = "";
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(152, 128);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnLogin
			// 
			this.btnLogin.Location = new System.Drawing.Point(16, 128);
			this.btnLogin.Text = "Login";
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(16, 84);
			this.txtPassword.MaxLength = 50;
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(208, 22);
			this.txtPassword.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 64);
			this.label2.Text = "Password:";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = " ";
			// 
			// frmLogin
			// 
			this.ControlBox = false;
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnLogin);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.txtLoginName);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "Login";
			this.Load += new System.EventHandler(this.frmLogin_Load);

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// DialogResult is set before Close, so the caller sees Cancel. ControlBox is false, so
			// this button and Login are the only ways to close the form.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmLogin_Load(object sender, System.EventArgs e)
		{
			// The second argument is the same literal that btnLogin_Click accepts when Users is
			// empty.
			txtLoginName.Text = SystemSettings.ReturnSystemSetting(SystemSettingENUM.LastUsername, "EldaTor");
			txtPassword.Focus();
		}

		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			string sqlString;
			AdoceDataReader sqlReader;

			sqlString = @"Select * from Users";
							
			AdoceCommand com = new AdoceCommand(sqlString, Global.Connection);
			sqlReader = com.ExecuteReader();

			try
			{
				// Only the first row is compared. Any later rows in Users are never checked.
				if(sqlReader.Read())
				{
					// The C# string comparison is exact and case-sensitive, so a name that differs
					// only in letter case is rejected.
					if(txtLoginName.Text != (string)sqlReader["UserName"])
					{
						MessageBox.Show("Invalid Login", "Login", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
						txtLoginName.Focus();
						return;
					}

					TeaCrypto.XTea xtea = new TeaCrypto.XTea();
					// The stored password is ciphertext. It is decrypted and compared with the
					// typed text.
					if(txtPassword.Text != xtea.Decrypt((string)sqlReader["Password"]))
					{
						MessageBox.Show("Invalid Login", "Login", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
						txtPassword.Focus();
						return;
					}

                    // The name is saved only after both the name and password checks pass.
                    WriteLastUserName();

					this.DialogResult = DialogResult.OK;
					this.Close();

				}
				else
				{

					// This branch runs when the Users table is empty.
					if(txtLoginName.Text != "EldaTor")
					{
						MessageBox.Show("Invalid Login", "Login", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
						return;
					}

					WriteLastUserName();
					
							

					this.DialogResult = DialogResult.OK;
					this.Close();

				}

			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Login", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				// This finally block also runs on the early returns above, so the reader is closed
				// on every path after it was opened.
				sqlReader.Close();
				com.Dispose();
			}

			
		}

        /// <summary>
        /// Stores whatever the name box holds at the moment, so callers must run it only after a
        /// login has been accepted.
        /// </summary>
        private void WriteLastUserName()
        {
            SystemSettings.WriteSystemSetting(SystemSettingENUM.LastUsername, txtLoginName.Text);
        }
	}
}
