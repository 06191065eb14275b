using System;
using System.Data.OracleClient;
using System.IO;
using RallaTor.BLL;
using RallaTor.GUI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Entorno de las pruebas: CApp sobre una base SQLite nueva hecha con el Esquema.sql que se distribuye.</summary>
public static class Entorno
{
	/// <summary>Crea la base, conecta CApp a ella y devuelve la ruta del archivo.</summary>
	public static string Iniciar()
	{
		string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
		string file = Path.GetTempFileName();
		OracleConnection cnn = new OracleConnection("Data Source=" + file);
		cnn.Open();
		try { new OracleCommand(File.ReadAllText(dir + "Esquema.sql"), cnn).ExecuteNonQuery(); }
		finally { cnn.Close(); }
		CApp.ExeDir = dir;
		CApp.bll = new BLLServer("Data Source=" + file);
		CApp.bll.OnBllError += CApp.bll_OnBllError;
		CApp.usuario = "CAJERO";
		CApp.idioma = "English";
		CApp.ModulePrefix = "POS.";
		CApp.CreateModules = false;
		CApp.Supervisor = null;
		CApp.EventLog = new RallaTor.Controls.LLEventLog(Path.GetTempFileName());
		return file;
	}
}
