using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelvoNia;
using InTheHand.Data.Adoce;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelvoNia.Tests
{
	/// <summary>
	/// Drives the forms' own handlers on a new database, answering the dialogs they open.
	/// </summary>
	public abstract class Ui
	{
		protected Ui()
		{
			Global.Connection = Program.OpenDatabase(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db"));
		}

		protected static T Get<T>(object form, string field)
		{
			return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		protected static void Call(object form, string handler, EventArgs e = null)
		{
			form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, e ?? EventArgs.Empty });
		}

		protected static void Type(object form, string textBox, string text)
		{
			Get<TextBox>(form, textBox).Text = text;
		}

		protected static DataTable Table(string sql)
		{
			DataSet ds = new DataSet();
			new AdoceDataAdapter(new AdoceCommand(sql, Global.Connection)).Fill(ds, "t");
			return ds.Tables[0];
		}

		/// <summary>
		/// Makes every later insert into the table fail, as a full disk would.
		/// </summary>
		protected static void FailInsertsInto(string table)
		{
			Global.Connection.Execute("Create Trigger Full" + table + " Before Insert On " + table + " Begin Select Raise(Abort, 'disk full'); End");
		}

		/// <summary>
		/// Runs action; each modal dialog it opens is named in the list returned and handed to
		/// answer, or closed with OK (Yes for a question) where answer is null.
		/// </summary>
		protected static List<string> Answering(Action action, Action<Form> answer = null)
		{
			List<string> seen = new List<string>();
			List<Form> handled = new List<Form>();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach(Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					if(!form.Modal || !form.Visible || handled.Contains(form))
						continue;
					handled.Add(form);
					bool isMessage = form.GetType().Name == "MessageBoxForm";
					seen.Add(isMessage ? "MessageBox:" + form.Text : form.GetType().Name);
					form.BeginInvoke(new MethodInvoker(delegate
					{
						if(isMessage || answer == null)
							form.DialogResult = form.Text == "Delete?" ? DialogResult.Yes : DialogResult.OK;
						else
							answer(form);
					}));
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			return seen;
		}
	}
}
