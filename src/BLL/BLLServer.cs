using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using RallaTor.DAL.Oracle;
using RallaTor.GUI;
using RallaTor.Model;
using RallaTor.Utils;

namespace RallaTor.BLL
{
	public delegate void BllErrorEventHandler(Errors errors);

	/// <summary>
	/// Ejecuta las consultas con nombre de cada módulo (Queries/&lt;módulo&gt;.xml bajo CApp.ExeDir).
	/// Un error de la base de datos se entrega como fila "ERROR" por OnBllError y la llamada
	/// devuelve null, 0 o nada.
	/// </summary>
	public class BLLServer
	{
		readonly DALServer dal;

		public event BllErrorEventHandler OnBllError;

		public BLLServer(string connectionString)
		{
			ConnectionString = connectionString;
			dal = new DALServer(connectionString);
		}

		public string ConnectionString { get; private set; }

		public string DefaultConnName { get { return "Default"; } }

		/// <summary>
		/// Texto de la consulta con cada etiqueta {...} reemplazada por sus condiciones, o por nada.
		/// </summary>
		string Sql(string queryName, QueryParams p, string module)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(CApp.ExeDir + "Queries" + Path.DirectorySeparatorChar + module + ".xml");
			string sql = doc.SelectSingleNode("/Queries/Query[@Name='" + queryName + "']").InnerText;
			return Regex.Replace(sql, @"\{\w+\}", m =>
			{
				string text = null;
				if (p != null) p.Tags.TryGetValue(m.Value, out text);
				return text;
			});
		}

		T Run<T>(string queryName, QueryParams p, string module, bool hideParams, Func<string, IDictionary<string, object>, T> f)
		{
			IDictionary<string, object> prms = p == null ? new Dictionary<string, object>() : p.Params;
			try
			{
				return f(Sql(queryName, p, module), prms);
			}
			catch (Exception e)
			{
				Errors errors = new Errors();
				errors.BLLErrors.Rows.Add("ERROR", e.Message + " (" + module + "." + queryName
					+ (hideParams ? "" : string.Concat(prms.Select(kv => " " + kv.Key + "=" + kv.Value))) + ")");
				if (OnBllError != null) OnBllError(errors);
				return default(T);
			}
		}

		public object GetSingleValue(string queryName, QueryParams p, string module)
		{
			return GetSingleValue(queryName, p, module, false);
		}

		/// <summary>Primera columna de la primera fila; null cuando no hay filas.</summary>
		public object GetSingleValue(string queryName, QueryParams p, string module, bool hideParams)
		{
			return Run(queryName, p, module, hideParams, dal.GetSingleValue);
		}

		public int ExecuteSql(string queryName, QueryParams p, string module)
		{
			return Run(queryName, p, module, false, dal.ExecuteSql);
		}

		/// <summary>Página <paramref name="page"/> (desde 1) de la consulta en la tabla queryName, con su clave primaria.</summary>
		public DataSet GetPage(string queryName, QueryParams p, string module, int page, int pageSize)
		{
			return Run(queryName, p, module, false, (sql, prms) => dal.GetPage(sql, prms, queryName, (page - 1) * pageSize, pageSize));
		}

		/// <summary>Guarda los cambios de la tabla en la tabla base de la consulta y los acepta.</summary>
		public void SaveTable(DataTable table, string queryName, QueryParams p, string module)
		{
			Run(queryName, p, module, false, (sql, prms) => { dal.SaveTable(table, sql, prms); return 0; });
		}
	}
}
