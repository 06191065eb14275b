using RallaTor.GUI.FormBases;

namespace RallaTor.Ejemplo
{
	/// <summary>
	/// Pantalla de clientes: la consulta Clientes del módulo Clientes (Queries/Clientes.xml) en la
	/// rejilla de frmGridToolbarBase.
	/// </summary>
	public class frmClientes : frmGridToolbarBase
	{
		public frmClientes()
		{
			InitializeComponent();
		}

		#region Código generado por el Diseñador de Windows Forms
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// dbToolbar
			// 
			this.dbToolbar.QueryName = "Clientes";
			// 
			// frmClientes
			// 
			this.ClientSize = new System.Drawing.Size(792, 358);
			this.Name = "frmClientes";
			this.Text = "Clientes";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
