using System.Collections.Generic;

namespace RallaTor.Utils
{
	/// <summary>
	/// Parámetros de una consulta con nombre: valores que se enlazan como :NOMBRE y condiciones que
	/// el BLL pone en el texto de la consulta donde está su etiqueta.
	/// </summary>
	public class QueryParams
	{
		public class PredefinedTags
		{
			public const string DetailRelationTag = "{DetailRelation}";
		}

		internal readonly Dictionary<string, object> Params = new Dictionary<string, object>();
		internal readonly Dictionary<string, string> Tags = new Dictionary<string, string>();

		public void AddReplaceParam(string name, object value)
		{
			Params[name] = value;
		}

		public void AddRecursiveConditionParam(string tag, string op, string column, string comparator, string value)
		{
			string text;
			Tags.TryGetValue(tag, out text);
			Tags[tag] = text + " " + op + " " + column + " " + comparator + " " + value;
		}

		public void Clear()
		{
			Params.Clear();
			Tags.Clear();
		}
	}
}
