using System;
using System.IO;
using System.Windows.Forms;
using InTheHand.Data.Adoce;

namespace BelvoNia
{
	public class Program
	{
		[STAThread]
		static void Main()
		{
			Global.Connection = OpenDatabase(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BelvoNia.db"));
			Application.Run(new frmMain());
			// Dialogs that were shown and not disposed are finalized now, while GDI+ still runs:
			// under Mono their finalizers fail once the process has begun to exit.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		/// <summary>
		/// Opens the database file, making its tables from Diary.sql when the file is new.
		/// </summary>
		public static AdoceConnection OpenDatabase(string fileName)
		{
			bool isNew = !File.Exists(fileName);
			AdoceConnection connection = new AdoceConnection(fileName);
			connection.Open();
			if(isNew)
			{
				connection.Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Diary.sql")));
			}
			return connection;
		}
	}
}
