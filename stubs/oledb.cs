// Stand-in for the Jet OLE DB provider, which Mono lacks and which runs on Windows only. It hands
// the SQL on unchanged to SQLite through Mono.Data.Sqlite, so scon.mdb and year_table.mdb are
// SQLite files here. It has only the members that contsub.cs calls.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection
	{
		internal SqliteConnection sqlite;

		/// <summary>
		/// Data Source names the database file, relative to the working directory. The other keys,
		/// such as Provider, mean nothing here.
		/// </summary>
		public OleDbConnection(string connection_string)
		{
			string file = "";
			foreach(string part in connection_string.Split(';'))
			{
				string[] kv = part.Split(new char[] {'='}, 2);
				if(kv.Length == 2 && kv[0].Trim().ToLower() == "data source")
					file = kv[1].Trim();
			}
			// As with Jet, a missing file fails to open instead of becoming an empty database.
			sqlite = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
		}

		public void Open()
		{
			sqlite.Open();
		}

		public void Close()
		{
			sqlite.Close();
		}
	}

	public class OleDbCommand
	{
		SqliteCommand sqlite;
		public OleDbParameterCollection Parameters;

		public OleDbCommand(string sql, OleDbConnection connection)
		{
			sqlite = new SqliteCommand(sql, connection.sqlite);
			Parameters = new OleDbParameterCollection(sqlite);
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(sqlite.ExecuteReader());
		}
	}

	public class OleDbParameterCollection
	{
		SqliteCommand sqlite;

		internal OleDbParameterCollection(SqliteCommand command)
		{
			sqlite = command;
		}

		/// <summary>
		/// OLE DB binds ? markers by position and ignores the name, so the name is not passed on.
		/// </summary>
		public void AddWithValue(string name, object value)
		{
			sqlite.Parameters.Add(new SqliteParameter(null, value));
		}
	}

	public class OleDbDataReader
	{
		SqliteDataReader sqlite;
		bool on_row;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			sqlite = reader;
		}

		public bool Read()
		{
			on_row = sqlite.Read();
			return on_row;
		}

		/// <summary>
		/// Past the last row there is no column to read, and the real reader throws.
		/// </summary>
		public object this[int i]
		{
			get
			{
				if(!on_row)
					throw new InvalidOperationException("No data exists for the row/column.");
				return sqlite[i];
			}
		}

		public void Close()
		{
			sqlite.Close();
		}
	}
}
