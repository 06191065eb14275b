// Stand-in for Oracle's System.Data.OracleClient (client and server): hands each call on to SQLite
// through Mono.Data.Sqlite; the connection string is SQLite's and :name parameters pass through.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
	/// <summary>
	/// Unlike the real OracleConnection, this is not a DbConnection and has no Dispose, so it
	/// cannot sit in a using block or be passed where a DbConnection is expected.
	/// </summary>
	public sealed class OracleConnection
	{
		internal readonly SqliteConnection c = new SqliteConnection();
		public OracleConnection() { }
		public OracleConnection(string connectionString) { c.ConnectionString = connectionString; }
		public string ConnectionString { get { return c.ConnectionString; } set { c.ConnectionString = value; } }
		public void Open() { c.Open(); }
		public void Close() { c.Close(); }
	}

	public sealed class OracleCommand
	{
		internal readonly SqliteCommand c;
		public OracleCommand(string commandText, OracleConnection connection)
		{
			c = new SqliteCommand(commandText, connection.c);
			Parameters = new OracleParameterCollection(c.Parameters);
		}
		public OracleParameterCollection Parameters { get; private set; }
		public int ExecuteNonQuery() { return c.ExecuteNonQuery(); }
		public object ExecuteScalar() { return c.ExecuteScalar(); }
	}

	public sealed class OracleParameterCollection
	{
		readonly SqliteParameterCollection p;
		internal OracleParameterCollection(SqliteParameterCollection p) { this.p = p; }
		public DbParameter AddWithValue(string parameterName, object value)
		{
			return p.AddWithValue(parameterName[0] == ':' ? parameterName : ":" + parameterName, value);
		}
	}

	public sealed class OracleDataAdapter
	{
		internal readonly SqliteDataAdapter a;
		public OracleDataAdapter(string selectCommandText, OracleConnection selectConnection)
		{
			SelectCommand = new OracleCommand(selectCommandText, selectConnection);
			a = new SqliteDataAdapter(SelectCommand.c);
		}
		public OracleCommand SelectCommand { get; private set; }
		public MissingSchemaAction MissingSchemaAction { get { return a.MissingSchemaAction; } set { a.MissingSchemaAction = value; } }
		public int Fill(DataSet dataSet) { return a.Fill(dataSet); }
		public int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable) { return a.Fill(dataSet, startRecord, maxRecords, srcTable); }
		public int Update(DataTable dataTable) { return a.Update(dataTable); }
	}

	public sealed class OracleCommandBuilder
	{
		readonly SqliteCommandBuilder b;
		public OracleCommandBuilder(OracleDataAdapter adapter) { b = new SqliteCommandBuilder(adapter.a); }
		public ConflictOption ConflictOption { get { return b.ConflictOption; } set { b.ConflictOption = value; } }
	}
}
