using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using RallaTor.BLL;
using RallaTor.Controls;
using RallaTor.GUI;

namespace RallaTor.Ejemplo
{
	/// <summary>
	/// Programa anfitrión de ejemplo: prepara CApp con su App.config y abre la pantalla de clientes.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			NameValueCollection cfg = ConfigurationManager.AppSettings;
			CApp.ExeDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			CApp.EventLog = new LLEventLog(CApp.ExeDir + "ejemplo.log");
			CApp.bll = new BLLServer(cfg["conexion"]);
			CApp.bll.OnBllError += new BllErrorEventHandler(CApp.bll_OnBllError);
			CApp.usuario = cfg["usuario"];
			CApp.idioma = cfg["idioma"];
			CApp.ModulePrefix = cfg["prefijo"];
			Application.ThreadException += new ThreadExceptionEventHandler(new CustomExceptionHandler().OnThreadException);
			CApp.SetSkins(cfg["skin"]);
			CApp.InitSkinsDesigners();
			CApp.MainForm = new frmPrincipal();
			Application.Run(CApp.MainForm);
		}
	}

	/// <summary>Ventana principal MDI; al cargar abre la pantalla de clientes si el usuario tiene acceso.</summary>
	public class frmPrincipal : Form
	{
		public frmPrincipal()
		{
			this.ClientSize = new System.Drawing.Size(900, 600);
			this.IsMdiContainer = true;
			this.Name = "frmPrincipal";
			this.Text = "RallaTor.GUI - Ejemplo";
			this.Load += new EventHandler(this.frmPrincipal_Load);
		}

		private void frmPrincipal_Load(object sender, EventArgs e)
		{
			if (CApp.ValidateAccess("Clientes", "Clientes"))
				CApp.CreateForm(typeof(frmClientes), "Clientes", true);
		}
	}
}
