using System.Data.OracleClient;

namespace RallaTor.DAL.Oracle.Idioma
{
	/// <summary>Conexión del diccionario que usa Idioma.exportarXML.</summary>
	public class Idioma
	{
		public OracleConnection cnn = new OracleConnection();
	}
}
