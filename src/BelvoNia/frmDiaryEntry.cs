/*
 * Edits one row of the Diary table through Global.Connection. The constructor's argument picks a
 * RecordId, or -1 for a new entry. On load the fields are filled from that row, and the entry text
 * is decrypted with TeaCrypto.XTea. Save encrypts the text, then either inserts a new row under
 * Global.ReturnNextNumber or replaces the existing row under the same id. Delete removes the row.
 * Errors during load or save are shown in a message box instead of being thrown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using InTheHand.Data.Adoce;
using System.Text;



namespace BelvoNia
{
	/// <summary>
	/// Summary description for frmDiaryEntry.
	/// </summary>
	public class frmDiaryEntry : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.Label label2;
		private OpenNETCF.Windows.Forms.DateTimePicker dteDate;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtEntry;
		private System.Windows.Forms.MenuItem menuItem1;
		/// <summary>
		/// The value -1 means there is no stored row. Load then leaves the fields blank with
		/// today's date, Save inserts a new row, and Delete only closes the form.
		/// </summary>
		private int _entryToEdit = -1;

		public frmDiaryEntry(int entryToEdit)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Set before Load runs, because the Load handler reads it to decide whether to query
			// the table.
			_entryToEdit = entryToEdit;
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
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.dteDate = new OpenNETCF.Windows.Forms.DateTimePicker();
			this.label3 = new System.Windows.Forms.Label();
			this.txtEntry = new System.Windows.Forms.TextBox();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = " ";
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(12, 228);
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(156, 228);
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Size = new System.Drawing.Size(28, 20);
			this.label1.Text = "Title";
			// 
			// txtTitle
			// 
			this.txtTitle.Location = new System.Drawing.Point(44, 12);
			this.txtTitle.MaxLength = 50;
			this.txtTitle.Size = new System.Drawing.Size(188, 22);
			this.txtTitle.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Size = new System.Drawing.Size(32, 20);
			this.label2.Text = "Date";
			// 
			// dteDate
			// 
			this.dteDate.CalendarForeColor = System.Drawing.SystemColors.ControlText;
			this.dteDate.CalendarMonthBackground = System.Drawing.SystemColors.Window;
			this.dteDate.CalendarTitleBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.dteDate.CalendarTitleForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dteDate.CalendarTrailingForeColor = System.Drawing.SystemColors.GrayText;
			this.dteDate.CustomFormat = null;
			this.dteDate.Format = OpenNETCF.Windows.Forms.DateTimePickerFormat.Long;
			this.dteDate.Location = new System.Drawing.Point(44, 48);
			this.dteDate.MaxDate = new System.DateTime(9990, 12, 31, 0, 0, 0, 0);
			this.dteDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dteDate.ShowCheckBox = false;
			this.dteDate.ShowUpDown = false;
			this.dteDate.Size = new System.Drawing.Size(188, 23);
			this.dteDate.Text = "dateTimePicker1";
			this.dteDate.Value = new System.DateTime(2005, 3, 18, 22, 39, 25, 23);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 72);
			this.label3.Size = new System.Drawing.Size(52, 20);
			this.label3.Text = "Entry";
			// 
			// txtEntry
			// 
			this.txtEntry.Location = new System.Drawing.Point(8, 96);
			this.txtEntry.Multiline = true;
			this.txtEntry.Size = new System.Drawing.Size(224, 128);
			this.txtEntry.Text = "";
			// 
			// frmDiaryEntry
			// 
			this.Controls.Add(this.txtEntry);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.dteDate);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtTitle);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnSave);
			this.Menu = this.mainMenu1;
			this.Text = "Diary Entry";
			this.Load += new System.EventHandler(this.frmDiaryEntry_Load);

		}
		#endregion

		private void frmDiaryEntry_Load(object sender, System.EventArgs e)
		{
			// Default date. It is replaced only when a matching row is read below.
			dteDate.Value = DateTime.Now;

			if(_entryToEdit != -1)
			{
				string sqlString;
				AdoceDataReader sqlReader;

				sqlString = @"Select * from Diary Where RecordId = " + _entryToEdit.ToString();

								
				AdoceCommand com = new AdoceCommand(sqlString, Global.Connection);
				sqlReader = com.ExecuteReader();
				try
				{
					// If no row has this id, the fields keep their defaults while the form stays
					// in edit mode. Save then deletes and inserts under that id.
					if(sqlReader.Read())
					{
						TeaCrypto.XTea xtea = new TeaCrypto.XTea();	
						// The entry text is stored as ciphertext written by EncryptString in
						// btnSave_Click, and Decrypt reverses it. The title and date are stored as
						// plain values.
						txtEntry.Text = xtea.Decrypt((string)sqlReader["TextOfEntry"]);
						txtTitle.Text = (string)sqlReader["Title"];
						dteDate.Value = (DateTime)sqlReader["DateOfEntry"];
					}


					
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, "Not Loaded", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				finally
				{
					// Runs even when a read, cast or decryption throws, so the reader and command
					// are always released once the reader was created.
					sqlReader.Close();
					com.Dispose();
				}
			}

			txtTitle.Focus();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// A new entry has nothing stored yet, so Delete just closes the form without touching
			// the database.
			if(_entryToEdit == -1)
			{
				this.Close();
				return;
			}

			// Deletes at once, with no confirmation. Exceptions from this call are not caught in
			// this method.
			Global.Connection.Execute("Delete Diary Where RecordId = " + _entryToEdit.ToString());
			
			MessageBox.Show("Entry Deleted", "Deleted", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			this.Close();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				StringBuilder sql = new StringBuilder();
				TeaCrypto.XTea xtea = new TeaCrypto.XTea();
				
				if(_entryToEdit == -1)
				{
					// Single quotes are doubled, so typing it's becomes it''s inside the SQL
					// literal. The date is written as yyyy-MM-dd, which drops the picker's time of
					// day.
					sql.Append("Insert Into Diary (RecordId, Title, DateOfEntry, TextOfEntry) Values(" + 
						Global.ReturnNextNumber().ToString()  + ",'" + 
						txtTitle.Text.Replace("'","''") + "','" + 
						dteDate.Value.ToString("yyyy-MM-dd") + "','" + 
						xtea.EncryptString(txtEntry.Text).Replace("'","''") + "')");
					
					Global.Connection.Execute(sql.ToString());
				}
				else
				{
					// The delete and the insert are one transaction, so a failed insert leaves the
					// stored entry as it was.
					Global.Connection.Execute("Begin Transaction");
					try
					{
						Global.Connection.Execute("Delete Diary Where RecordId = " + _entryToEdit.ToString());

						sql.Append("Insert Into Diary (RecordId, Title, DateOfEntry, TextOfEntry) Values(" + 
							_entryToEdit.ToString() + ",'" + 
							txtTitle.Text.Replace("'","''") + "','" + 
							dteDate.Value.ToString("yyyy-MM-dd") + "','" + 
							xtea.EncryptString(txtEntry.Text).Replace("'","''") + "')");

						Global.Connection.Execute(sql.ToString());
						Global.Connection.Execute("Commit Transaction");
					}
					catch
					{
						// After the rollback the exception is rethrown to the outer catch. That
						// shows "Not Saved" and leaves the form open with the user's edits.
						Global.Connection.Execute("Rollback Transaction");
						throw;
					}
				}
				
				
				// The same "Entry Updated" message is shown for both a new entry and an edited
				// one.
				MessageBox.Show("Entry Updated", "Updated", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				this.Close();

			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Not Saved", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}	
		}
	}
}
