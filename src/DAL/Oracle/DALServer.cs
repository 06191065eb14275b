using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace RallaTor.DAL.Oracle
{
	/// <summary>
	/// Trabajo con la base de datos: cada llamada abre su conexión y la cierra al terminar.
	/// Los parámetros se enlazan por nombre (:NOMBRE); null se pasa como DBNull.
	/// </summary>
	public class DALServer
	{
		readonly string connectionString;

		public DALServer(string connectionString)
		{
			this.connectionString = connectionString;
		}

		static void Bind(OracleCommand cmd, IDictionary<string, object> p)
		{
			foreach (KeyValuePair<string, object> kv in p)
				cmd.Parameters.AddWithValue(kv.Key, kv.Value ?? DBNull.Value);
		}

		public object GetSingleValue(string sql, IDictionary<string, object> p)
		{
			return Run(sql, p, cmd => cmd.ExecuteScalar());
		}

		public int ExecuteSql(string sql, IDictionary<string, object> p)
		{
			return (int)Run(sql, p, cmd => cmd.ExecuteNonQuery());
		}

		object Run(string sql, IDictionary<string, object> p, Func<OracleCommand, object> f)
		{
			OracleConnection cnn = new OracleConnection(connectionString);
			OracleCommand cmd = new OracleCommand(sql, cnn);
			Bind(cmd, p);
			cnn.Open();
			try { return f(cmd); }
			finally { cnn.Close(); }
		}

		OracleDataAdapter Adapter(string sql, IDictionary<string, object> p)
		{
			OracleDataAdapter da = new OracleDataAdapter(sql, new OracleConnection(connectionString));
			Bind(da.SelectCommand, p);
			return da;
		}

		/// <summary>Llena la tabla <paramref name="table"/> con maxRecords filas desde startRecord, con su clave primaria.</summary>
		public DataSet GetPage(string sql, IDictionary<string, object> p, string table, int startRecord, int maxRecords)
		{
			DataSet ds = new DataSet();
			OracleDataAdapter da = Adapter(sql, p);
			da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
			da.Fill(ds, startRecord, maxRecords, table);
			return ds;
		}

		/// <summary>Guarda en la tabla base de la consulta las filas nuevas, modificadas y borradas.</summary>
		public void SaveTable(DataTable table, string sql, IDictionary<string, object> p)
		{
			OracleDataAdapter da = Adapter(sql, p);
			// Las filas se ubican por su clave primaria (SQLite guarda fechas y decimales como texto o real).
			new OracleCommandBuilder(da).ConflictOption = ConflictOption.OverwriteChanges;
			da.Update(table);
		}
	}
}
