using System.IO;
using System.Reflection;
using DevExpress.XtraGrid.Views.Grid;

namespace RallaTor.GUI.FormBases
{
	public partial class frmToolbarBase
	{
		/// <summary>
		/// Restaura cada GridView del formulario desde el archivo de diseño del módulo bajo
		/// CApp.ExeDir (ModuleName.vista.xml) cuando existe, y marca xmlExists para que Load no
		/// ajuste las columnas; sin archivo no hace nada.
		/// </summary>
		protected virtual void RestoreLayout()
		{
			foreach (FieldInfo fi in this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			{
				string archivo = CApp.ExeDir + ModuleName + "." + fi.Name + ".xml";
				if (fi.FieldType == typeof(GridView) && File.Exists(archivo))
				{
					((GridView)fi.GetValue(this)).RestoreLayoutFromXml(archivo);
					xmlExists = true;
				}
			}
		}
	}
}
