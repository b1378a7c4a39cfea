/*
 * Edits the personal information record: on load the first row of PersonalInformation fills the
 * text boxes, and Save replaces every row of that table with one row built from the boxes. Both
 * use the shared Global.Connection. Save runs its delete and insert inside one transaction and
 * shows its confirmation only after the commit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using InTheHand.Data.Adoce;
using System.Text;

namespace BelvoNia
{
	/// <summary>
	/// Summary description for frmPersonal.
	/// </summary>
	public class frmPersonal : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtCity;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.TextBox txtZip;
		private System.Windows.Forms.TextBox txtState;
		private System.Windows.Forms.TextBox txtAddress2;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.TextBox txtAddress1;

		public frmPersonal()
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
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtCity = new System.Windows.Forms.TextBox();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.txtZip = new System.Windows.Forms.TextBox();
			this.txtState = new System.Windows.Forms.TextBox();
			this.txtAddress2 = new System.Windows.Forms.TextBox();
			this.txtAddress1 = new System.Windows.Forms.TextBox();
			this.menuItem1 = new System.Windows.Forms.MenuItem();

			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Size = new System.Drawing.Size(40, 20);
			this.label1.Text = "Name";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Size = new System.Drawing.Size(60, 20);
			this.label2.Text = "Address1";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 64);
			this.label3.Size = new System.Drawing.Size(60, 20);
			this.label3.Text = "Address2";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 136);
			this.label4.Size = new System.Drawing.Size(40, 20);
			this.label4.Text = "Zip";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 112);
			this.label5.Size = new System.Drawing.Size(40, 20);
			this.label5.Text = "State";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 88);
			this.label6.Size = new System.Drawing.Size(40, 20);
			this.label6.Text = "City";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 160);
			this.label7.Size = new System.Drawing.Size(40, 20);
			this.label7.Text = "Email";
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(84, 192);
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(72, 16);
			this.txtName.MaxLength = 50;
			this.txtName.Size = new System.Drawing.Size(160, 22);
			this.txtName.Text = "";
			// 
			// txtCity
			// 
			this.txtCity.Location = new System.Drawing.Point(72, 88);
			this.txtCity.MaxLength = 50;
			this.txtCity.Size = new System.Drawing.Size(160, 22);
			this.txtCity.Text = "";
			// 
			// txtEmail
			// 
			this.txtEmail.Location = new System.Drawing.Point(72, 160);
			this.txtEmail.MaxLength = 150;
			this.txtEmail.Size = new System.Drawing.Size(160, 22);
			this.txtEmail.Text = "";
			// 
			// txtZip
			// 
			this.txtZip.Location = new System.Drawing.Point(72, 136);
			this.txtZip.MaxLength = 50;
			this.txtZip.Size = new System.Drawing.Size(160, 22);
			this.txtZip.Text = "";
			// 
			// txtState
			// 
			this.txtState.Location = new System.Drawing.Point(72, 112);
			this.txtState.MaxLength = 50;
			this.txtState.Size = new System.Drawing.Size(160, 22);
			this.txtState.Text = "";
			// 
			// txtAddress2
			// 
			this.txtAddress2.Location = new System.Drawing.Point(72, 64);
			this.txtAddress2.MaxLength = 150;
			this.txtAddress2.Size = new System.Drawing.Size(160, 22);
			this.txtAddress2.Text = "";
			// 
			// txtAddress1
			// 
			this.txtAddress1.Location = new System.Drawing.Point(72, 40);
			this.txtAddress1.MaxLength = 150;
			this.txtAddress1.Size = new System.Drawing.Size(160, 22);
			this.txtAddress1.Text = "";
			// 
			// menuItem1
			// 
			this.menuItem1.Text = " ";

			// 
			// frmPersonal
			// 
			this.Controls.Add(this.txtAddress1);
			this.Controls.Add(this.txtAddress2);
			this.Controls.Add(this.txtState);
			this.Controls.Add(this.txtZip);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.txtCity);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "Personal Information";
			this.Load += new System.EventHandler(this.frmPersonal_Load);

		}
		#endregion

		private void frmPersonal_Load(object sender, System.EventArgs e)
		{
			//Load what is currently in the database
			string sqlText="Select * from PersonalInformation";
			AdoceCommand adoceCommand = new AdoceCommand(sqlText, BelvoNia.Global.Connection);
			AdoceDataReader adoceDataRecord=adoceCommand.ExecuteReader();
			try
			{				
				// Only the first row is read; an empty table leaves all boxes blank.
				if (adoceDataRecord.Read()) 
				{
					// Boxes fill in this order; a null column fails its string cast, and the catch
					// then leaves that box and every box after it empty.
					txtZip.Text=(string)adoceDataRecord["Zip"];
					txtCity.Text=(string)adoceDataRecord["City"];
					txtName.Text=(string)adoceDataRecord["Name"];
					txtEmail.Text=(string)adoceDataRecord["Email"];
					txtAddress1.Text=(string)adoceDataRecord["Address1"];
					txtAddress2.Text=(string)adoceDataRecord["Address2"];
					txtState.Text=(string)adoceDataRecord["State"];

				}

			}

			catch(Exception)
			{
				
			}
			finally
			{
				// The reader is closed and the command disposed even when reading fails.
				adoceDataRecord.Close(); 
				adoceCommand.Dispose();
			}

			// Focus goes to Name whether or not a row loaded.
			txtName.Focus();

		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			//Delete any existing Data
			// The delete and the insert are one transaction, so a failed insert keeps the saved
			// information.
			BelvoNia.Global.Connection.Execute("Begin Transaction");
			try
			{
				// Every existing row is removed, so after commit the table holds only the inserted
				// row.
				BelvoNia.Global.Connection.Execute("Delete PersonalInformation");

				StringBuilder SQL=new StringBuilder();

				// Each value has its single quotes doubled so it stays inside its SQL literal:
				// it's becomes 'it''s'.
				SQL.Append( "Insert Into PersonalInformation (Name, Address1, Address2, City, State, Zip, Email) " 
					+ "Values(" 
					+ "'" + txtName.Text.Replace("'","''") + "'" 
					+ "," + "'" + txtAddress1.Text.Replace("'","''") + "'" 
					+ "," + "'" + txtAddress2.Text.Replace("'","''") + "'" 
					+ "," + "'" + txtCity.Text.Replace("'","''") + "'" 
					+ "," + "'" + txtState.Text.Replace("'","''") + "'"  
					+ "," + "'" + txtZip.Text.Replace("'","''") + "'"  
					+ "," + "'" + txtEmail.Text.Replace("'","''") + "'" 
					+ ")"
					);

				BelvoNia.Global.Connection.Execute(SQL.ToString());
				BelvoNia.Global.Connection.Execute("Commit Transaction");
			}
			catch
			{
				// After the rollback the error is rethrown, so the saved message is not shown.
				BelvoNia.Global.Connection.Execute("Rollback Transaction");
				throw;
			}


            
			MessageBox.Show("Your Information Was Saved","Saved", MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
		}
	}
}
