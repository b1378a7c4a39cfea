// Stand-in for InTheHand.Data.Adoce, the handheld's Pocket Access database access.
// It hands every call on to SQLite through Mono.Data.Sqlite.
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace InTheHand.Data.Adoce
{
	public class AdoceConnection
	{
		internal readonly SqliteConnection Inner;

		public AdoceConnection(string fileName)
		{
			Inner = new SqliteConnection("Data Source=" + fileName);
		}

		public void Open()
		{
			Inner.Open();
		}

		public int Execute(string sql)
		{
			using (AdoceCommand command = new AdoceCommand(sql, this))
			{
				return command.ExecuteNonQuery();
			}
		}
	}

	public class AdoceParameter
	{
		public readonly string ParameterName;
		public readonly object Value;

		public AdoceParameter(string parameterName, object value)
		{
			ParameterName = parameterName;
			Value = value;
		}
	}

	public class AdoceParameterCollection : Collection<AdoceParameter>
	{
	}

	public class AdoceCommand : IDisposable
	{
		// The handheld database took "Delete Table Where ..." without FROM; SQLite needs it.
		private static readonly Regex DeleteWithoutFrom = new Regex(@"^\s*Delete\s+(?!From\s)", RegexOptions.IgnoreCase);
		internal readonly SqliteCommand Inner;
		public readonly AdoceParameterCollection Parameters = new AdoceParameterCollection();

		public AdoceCommand(string sql, AdoceConnection connection)
		{
			Inner = new SqliteCommand(DeleteWithoutFrom.Replace(sql, "Delete From "), connection.Inner);
		}

		internal SqliteCommand Prepared()
		{
			Inner.Parameters.Clear();
			foreach (AdoceParameter parameter in Parameters)
			{
				Inner.Parameters.AddWithValue(parameter.ParameterName, parameter.Value);
			}
			return Inner;
		}

		public int ExecuteNonQuery()
		{
			return Prepared().ExecuteNonQuery();
		}

		public AdoceDataReader ExecuteReader()
		{
			return new AdoceDataReader(Prepared().ExecuteReader());
		}

		public void Dispose()
		{
			Inner.Dispose();
		}
	}

	public class AdoceDataReader
	{
		private readonly IDataReader inner;

		internal AdoceDataReader(IDataReader inner)
		{
			this.inner = inner;
		}

		public bool Read()
		{
			return inner.Read();
		}

		public object this[string columnName]
		{
			get { return inner[columnName]; }
		}

		public void Close()
		{
			inner.Close();
		}
	}

	public class AdoceDataAdapter
	{
		private readonly AdoceCommand command;

		public AdoceDataAdapter(AdoceCommand command)
		{
			this.command = command;
		}

		public int Fill(DataSet dataSet, string tableName)
		{
			return new SqliteDataAdapter(command.Prepared()).Fill(dataSet, tableName);
		}
	}
}
