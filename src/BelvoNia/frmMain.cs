/*
 * Main diary screen: lists entries dated on or after the picker date in a grid, and opens dialogs
 * to add, edit and delete them. On load it sets the picker to seven days back. It then reads a
 * registration code and the device owner name from the registry. If they fail Global.ValidateCode,
 * or the reading throws, it adds a Register item under About and shows the welcome and startup
 * dialogs; after that it shows startup and login. LoadGrid queries the Diary table through
 * Global.Connection and rebinds the grid, and activation, Find and each entry dialog call it. A
 * row header tap stores that row's RecordId in _clickedRecordId for the context menu's edit and
 * delete items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using OpenNETCF.Windows.Forms;
using InTheHand.Data.Adoce;
using OpenNETCF.Win32;

namespace BelvoNia
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Bound by LoadGrid and laid out by dataGridTableStyle1, whose column order Title, Date,
		/// RecordId fixes the column indexes read in grdDiaryEntries_MouseDown.
		/// </summary>
		private System.Windows.Forms.DataGrid grdDiaryEntries;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.MainMenu mnuMain;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mniNewEntry;
		private System.Windows.Forms.MenuItem mnuiPersonalInformation;
		private System.Windows.Forms.MenuItem mniSetUser;
		private System.Windows.Forms.MenuItem mniAbout;
		private System.Windows.Forms.ContextMenu mnuGrid;
		private System.Windows.Forms.MenuItem mniEditEntry;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
		private System.Windows.Forms.Label label1;
		private OpenNETCF.Windows.Forms.DateTimePicker dteSince;
		private System.Windows.Forms.Button btnFind;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn8;
		private System.Windows.Forms.MenuItem mniDeleteEntry;
		private System.Windows.Forms.DataGridTextBoxColumn dgcolID;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		/// <summary>
		/// RecordId of the row whose header was last tapped; edit and delete act on this id, not on
		/// the grid's current cell.
		/// </summary>
		private int _clickedRecordId=0;

		public frmMain()
		{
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
			this.mnuMain = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mniNewEntry = new System.Windows.Forms.MenuItem();
			this.mnuiPersonalInformation = new System.Windows.Forms.MenuItem();
			this.mniSetUser = new System.Windows.Forms.MenuItem();
			this.mniAbout = new System.Windows.Forms.MenuItem();
			this.grdDiaryEntries = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgcolID = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.mnuGrid = new System.Windows.Forms.ContextMenu();
			this.mniEditEntry = new System.Windows.Forms.MenuItem();
			this.mniDeleteEntry = new System.Windows.Forms.MenuItem();
			this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.label1 = new System.Windows.Forms.Label();
			this.dteSince = new OpenNETCF.Windows.Forms.DateTimePicker();
			this.btnFind = new System.Windows.Forms.Button();

			// 
			// mnuMain
			// 
			this.mnuMain.MenuItems.Add(this.menuItem1);
			this.mnuMain.MenuItems.Add(this.mniSetUser);
			this.mnuMain.MenuItems.Add(this.mniAbout);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.mniNewEntry);
			this.menuItem1.MenuItems.Add(this.mnuiPersonalInformation);
			this.menuItem1.Text = "Diary";
			// 
			// mniNewEntry
			// 
			this.mniNewEntry.Text = "New Entry";
			this.mniNewEntry.Click += new System.EventHandler(this.mniNewEntry_Click);
			// 
			// mnuiPersonalInformation
			// 
			this.mnuiPersonalInformation.Text = "Personal Information";
			this.mnuiPersonalInformation.Click += new System.EventHandler(this.mnuiPersonalInformation_Click);
			// 
			// mniSetUser
			// 
			this.mniSetUser.Text = "Set User";
			this.mniSetUser.Click += new System.EventHandler(this.mniSetUser_Click);
			// 
			// mniAbout
			// 
			this.mniAbout.Text = "About";
			this.mniAbout.Click += new System.EventHandler(this.mniAbout_Click);
			// 
			// grdDiaryEntries
			// 
			this.grdDiaryEntries.Size = new System.Drawing.Size(240, 224);
			this.grdDiaryEntries.TableStyles.Add(this.dataGridTableStyle1);
			this.grdDiaryEntries.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdDiaryEntries_MouseDown);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn7);
			this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn8);
			this.dataGridTableStyle1.GridColumnStyles.Add(this.dgcolID);
			this.dataGridTableStyle1.MappingName = "Diary";
			// 
			// dataGridTextBoxColumn7
			// 
			this.dataGridTextBoxColumn7.HeaderText = "Title";
			this.dataGridTextBoxColumn7.MappingName = "Title";
			this.dataGridTextBoxColumn7.NullText = "";
			this.dataGridTextBoxColumn7.Width = 160;
			// 
			// dataGridTextBoxColumn8
			// 
			this.dataGridTextBoxColumn8.HeaderText = "Date";
			this.dataGridTextBoxColumn8.MappingName = "DateOfEntry";
			this.dataGridTextBoxColumn8.NullText = "";
			// 
			// dgcolID
			// 
			this.dgcolID.MappingName = "RecordId";
			this.dgcolID.NullText = "";
			this.dgcolID.Width = 0;
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.HeaderText = "Title";
			this.dataGridTextBoxColumn1.MappingName = "Title";
			this.dataGridTextBoxColumn1.NullText = "";
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.HeaderText = "Date";
			this.dataGridTextBoxColumn2.MappingName = "DateOfEntry";
			this.dataGridTextBoxColumn2.NullText = "";
			// 
			// mnuGrid
			// 
			this.mnuGrid.MenuItems.Add(this.mniEditEntry);
			this.mnuGrid.MenuItems.Add(this.mniDeleteEntry);
			// 
			// mniEditEntry
			// 
			this.mniEditEntry.Text = "Edit Entry";
			this.mniEditEntry.Click += new System.EventHandler(this.mniEditEntry_Click);
			// 
			// mniDeleteEntry
			// 
			this.mniDeleteEntry.Text = "Delete Entry";
			this.mniDeleteEntry.Click += new System.EventHandler(this.mniDeleteEntry_Click);
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.MappingName = "Title";
			this.dataGridTextBoxColumn3.NullText = "";
			// 
			// dataGridTextBoxColumn4
			// 
			this.dataGridTextBoxColumn4.MappingName = "DateOfEntry";
			this.dataGridTextBoxColumn4.NullText = "";
			// 
			// dataGridTextBoxColumn5
			// 
			this.dataGridTextBoxColumn5.HeaderText = "Title";
			this.dataGridTextBoxColumn5.MappingName = "Title";
			this.dataGridTextBoxColumn5.NullText = "";
			// 
			// dataGridTextBoxColumn6
			// 
			this.dataGridTextBoxColumn6.HeaderText = "Date";
			this.dataGridTextBoxColumn6.MappingName = "DateOfEntry";
			this.dataGridTextBoxColumn6.NullText = "";

			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 232);
			this.label1.Size = new System.Drawing.Size(80, 20);
			this.label1.Text = "Show Since:";
			// 
			// dteSince
			// 
			this.dteSince.CalendarForeColor = System.Drawing.SystemColors.ControlText;
			this.dteSince.CalendarMonthBackground = System.Drawing.SystemColors.Window;
			this.dteSince.CalendarTitleBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.dteSince.CalendarTitleForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dteSince.CalendarTrailingForeColor = System.Drawing.SystemColors.GrayText;
			this.dteSince.CustomFormat = null;
			this.dteSince.Format = OpenNETCF.Windows.Forms.DateTimePickerFormat.Long;
			this.dteSince.Location = new System.Drawing.Point(80, 232);
			this.dteSince.MaxDate = new System.DateTime(9990, 12, 31, 0, 0, 0, 0);
			this.dteSince.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dteSince.ShowCheckBox = false;
			this.dteSince.ShowUpDown = false;
			this.dteSince.Size = new System.Drawing.Size(88, 23);
			this.dteSince.Text = "dateTimePicker1";
			this.dteSince.Value = new System.DateTime(2005, 3, 23, 19, 25, 36, 619);
			// 
			// btnFind
			// 
			this.btnFind.Location = new System.Drawing.Point(176, 232);
			this.btnFind.Size = new System.Drawing.Size(40, 20);
			this.btnFind.Text = "Find";
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);

			// 
			// frmMain
			// 


			this.ClientSize = new System.Drawing.Size(240, 247);

			this.Controls.Add(this.btnFind);
			this.Controls.Add(this.dteSince);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.grdDiaryEntries);
			this.Menu = this.mnuMain;
			this.MinimizeBox = false;
			this.Text = "BelvoNia";
			this.Activated += new System.EventHandler(this.frmMain_Activated);
			this.Load += new System.EventHandler(this.frmMain_Load);

		}
		#endregion

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			try
			{
				//Set the Default to last 7 days
				dteSince.Value = System.DateTime.Now.AddDays(-7);

				
				//Check to see if the code is Valid
				RegistryKey MachineKey = Registry.CurrentUser;

				if(MachineKey != null)
				{
					RegistryKey RegGlobal=MachineKey.OpenSubKey("\\software\\neoteksystems", false); 
					// A missing RegistrationCodeDiary value yields the default "000", which then
					// goes through the same validation as a stored code.
					string RegistrationCode=(string)RegGlobal.GetValue("RegistrationCodeDiary","000");
					RegGlobal.Close();

					//Now read in the owner so we can match it up with registration code
					RegistryKey RegUser=MachineKey.OpenSubKey("\\ControlPanel\\Owner", false);
					// With no Owner value the cast gives null and the next line throws, so the
					// catch's unregistered handling runs.
					byte[] Owner=(byte[])RegUser.GetValue("Owner");
					// The count passed is GetUpperBound(0), the array length minus one, so a
					// 20-byte value decodes its first 19 bytes.
					string OwnerValue=System.Text.Encoding.Unicode.GetString(Owner, 0,Owner.GetUpperBound(0));
					RegUser.Close();

					//Got a problem with the string sometimes being too long.  Need to cut it off at zero
					string RegUserName="";
					char tchr;
					// Keeps characters up to the first NUL, so "Ann\0\0x" gives "Ann"; with no NUL
					// the whole string is kept.
					foreach (char tchr_loopVariable in OwnerValue)
					{
						tchr = tchr_loopVariable;
						if (tchr == 0)
						{
							break;
						}
						RegUserName=RegUserName + tchr;
					}
						
					// A code that does not match the trimmed owner name marks the copy
					// unregistered: Register is added under About, then the welcome and startup
					// dialogs run modally before the form appears.
					if(BelvoNia.Global.ValidateCode(RegistrationCode,RegUserName) == false)
					{
						MenuItem mniRegister = new MenuItem();
						mniRegister.Text="Register";
						mniRegister.Click +=new EventHandler(mniRegister_Click);
						mniAbout.MenuItems.Add(mniRegister);
						frmWelcome frmWelcome1=new frmWelcome();
						frmWelcome1.ShowDialog();
						
						//Do a Startup Dialog
						frmStartup frmStart = new frmStartup();
						frmStart.ShowDialog();

					}

				}
			}
			catch
			{
				// Same unregistered handling for any exception raised by the registry reads or the
				// validation.
				MenuItem mniRegister = new MenuItem();
				mniRegister.Text="Register";
				mniRegister.Click +=new EventHandler(mniRegister_Click);
				mniAbout.MenuItems.Add(mniRegister);
				frmWelcome frmWelcome1=new frmWelcome();
				frmWelcome1.ShowDialog();
						
				//Do a Startup Dialog
				frmStartup frmStart = new frmStartup();
				frmStart.ShowDialog();
				
			}

			//Do a Startup Dialog
			frmStartup frmStart2 = new frmStartup();
			// Shown on every load, so an unregistered start sees frmStartup twice.
			frmStart2.ShowDialog();

			//Do A login
			frmLogin frmLogin = new frmLogin();
			// Cancel on the login dialog ends the application, once Load has returned and the
			// form is shown.
			if(frmLogin.ShowDialog() == DialogResult.Cancel)
			{
				this.BeginInvoke(new MethodInvoker(Application.Exit));
			}

		}

		private void  LoadGrid()
		{
			// Any error in the query or binding is swallowed without a message.
			try
			{
				// The picker value is formatted as yyyy-MM-dd, so its time of day is dropped and
				// every entry from that whole day matches.
				string strSQL="Select * from Diary Where DateOfEntry >= '" + 
					dteSince.Value.ToString("yyyy-MM-dd") + "'";

				//Clear out the Datatable first
				DataSet ds=new DataSet();

				// A new DataSet is built on each call, so rows from an earlier filter are not
				// kept.
				AdoceCommand adoceCommand = new AdoceCommand(strSQL, BelvoNia.Global.Connection);
				AdoceDataAdapter adoceDataAdapter = new AdoceDataAdapter(adoceCommand);
				// The table is named "Diary" to match dataGridTableStyle1.MappingName, which
				// applies the Title/Date/RecordId column layout.
				adoceDataAdapter.Fill(ds, "Diary");

				// Hidden only in the DataSet's column mapping; the grid style still lists RecordId
				// at width 0, so grdDiaryEntries_MouseDown can read it.
				ds.Tables[0].Columns["RecordId"].ColumnMapping=System.Data.MappingType.Hidden;

				//Bind the Filtered datatable
				grdDiaryEntries.DataBindings.Clear();
				// Clearing first means the binding is replaced rather than a second DataSource
				// binding being added.
				grdDiaryEntries.DataBindings.Add("DataSource", ds, ds.Tables[0].TableName); 
		
			}

			catch(Exception)
			{
			}
		}

		private void mniRegister_Click(object sender, System.EventArgs e)
		{
			frmRegister frmRegister1 = new frmRegister();
			frmRegister1.ShowDialog();
		}

		private void mniSetUser_Click(object sender, System.EventArgs e)
		{
			frmSetUser frmSetUser1 = new frmSetUser();
			frmSetUser1.ShowDialog();
		}
				
		private void mniAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout frmAbout1 = new frmAbout();
			frmAbout1.ShowDialog();
		}

		private void mnuiPersonalInformation_Click(object sender, System.EventArgs e)
		{
			frmPersonal frmPerson = new frmPersonal();
			frmPerson.ShowDialog();
		}

		private void mniNewEntry_Click(object sender, System.EventArgs e)
		{
			// -1 is passed where there is no RecordId yet, while edit passes the tapped id; the
			// grid reloads once the dialog closes.
			frmDiaryEntry frmDE = new frmDiaryEntry(-1);
			frmDE.ShowDialog();
			LoadGrid();
		}

		private void frmMain_Activated(object sender, System.EventArgs e)
		{
			// Reloads each time the form is activated, as when it first appears. A desktop form
			// is not activated again when a dialog closes, so the entry dialogs reload it too.
			LoadGrid();
		}

		private void btnFind_Click(object sender, System.EventArgs e)
		{
			LoadGrid();
		}

		private void mniEditEntry_Click(object sender, System.EventArgs e)
		{
			frmDiaryEntry frmDE = new frmDiaryEntry(_clickedRecordId);
			frmDE.ShowDialog();
			LoadGrid();
		}

		private void mniDeleteEntry_Click(object sender, System.EventArgs e)
		{
			// Deletes only on Yes, and targets _clickedRecordId, which is the last row header
			// tapped, or RecordId 0 if none has been tapped.
			DialogResult result=MessageBox.Show("Are you sure you want to delete the entry?","Delete?", MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
			if(result == DialogResult.Yes)
			{
				Global.Connection.Execute("Delete Diary Where RecordId = " + _clickedRecordId.ToString());

				//Now Reload the Grid
				LoadGrid();
			}
		}

		private void grdDiaryEntries_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Any exception, including a failed conversion of the id, is ignored and no menu is
			// shown.
			try
			{
				System.Windows.Forms.DataGrid.HitTestInfo hitT;
				
					
				// HitTest maps the tap to a row and area; for a row header, column 2 of that row
				// is dgcolID, the zero-width RecordId column, and its value becomes
				// _clickedRecordId.
				hitT=grdDiaryEntries.HitTest(e.X, e.Y);
			
				// Only a row header tap sets the id and opens the menu; other taps leave
				// _clickedRecordId as it was, starting at 0.
				if(hitT.Type==System.Windows.Forms.DataGrid.HitTestType.RowHeader)
				{
					//Get the ID of the clicked on row
					_clickedRecordId = System.Convert.ToInt32(grdDiaryEntries[hitT.Row, 2]);

					//Show the Context Menu
					mnuGrid.Show(grdDiaryEntries,new Point(e.X, e.Y));
				}
			}
			catch(Exception)
			{

			}
		}


	}
}
