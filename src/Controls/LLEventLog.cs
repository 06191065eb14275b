using System;
using System.IO;

namespace RallaTor.Controls
{
	/// <summary>
	/// Bitácora de la aplicación: una línea por entrada (fecha, tipo, mensaje) en el archivo que
	/// indica el programa anfitrión.
	/// </summary>
	public class LLEventLog
	{
		private string fileName;

		public LLEventLog(string pFileName)
		{
			fileName = pFileName;
		}

		public void WriteLog(Exception e)
		{
			WriteLog("ERROR", e.Message + " " + e.StackTrace);
		}

		public void WriteLog(string pType, string pMessage)
		{
			File.AppendAllText(fileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + pType + "\t" + pMessage + Environment.NewLine);
		}
	}
}
