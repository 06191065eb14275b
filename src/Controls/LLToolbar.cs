/*
 * Loads a named query one page at a time through BLLServer.GetPage into the bound DataView, moves
 * between pages and saves edits with three buttons on one top bar. SetDataBinding must come before
 * Open, because each page load replaces the view's Table. QueryName and ModuleName must be set
 * before Open too. SaveData reads the BindingContext of Form, so Form must be set as well. Every
 * button click ends by raising OnUpdated with the clicked item.
 */
using System.Data;
using DevExpress.XtraBars;
using RallaTor.BLL;
using RallaTor.Utils;

namespace RallaTor.Controls
{
	public delegate void AfterActionEventHandler(BarItem buttonClicked);

	/// <summary>
	/// Barra de datos de las pantallas: carga por páginas la consulta QueryName del módulo
	/// ModuleName en la vista enlazada, pasa a la página anterior o siguiente y guarda los cambios.
	/// Cada botón avisa con OnUpdated después de su acción.
	/// </summary>
	public class LLToolbar : BarManager
	{
		private bool active;
		private BLLServer bllInstance;
		private string connectionName;
		private object dataSource;
		private object entityClasifications;
		private string moduleName;
		private string modulePrefix;
		/// <summary>
		/// Rows per page. It is also the size the current page must reach before Siguiente loads
		/// another.
		/// </summary>
		private int pageSize = 20;
		private string queryName;
		private QueryParams queryParams;
		private string user;
		private DataView dataView;
		/// <summary>
		/// The current page, counted from 1. BLLServer.GetPage turns it into a row offset: with
		/// pageSize 20, page 3 starts at row (3-1)*20 = 40.
		/// </summary>
		private int page = 1;
		private BarButtonItem btnAnterior;
		private BarButtonItem btnSiguiente;
		private BarButtonItem btnGuardar;

		public event AfterActionEventHandler OnUpdated;

		/// <summary>
		/// Creates the buttons with ids 0, 1 and 2 and links them to one top bar in the order
		/// Anterior, Siguiente, Guardar.
		/// </summary>
		public LLToolbar()
		{
			btnAnterior = CrearBoton("Anterior", "Página anterior", 0);
			btnSiguiente = CrearBoton("Siguiente", "Página siguiente", 1);
			btnGuardar = CrearBoton("Guardar", "Guardar los cambios", 2);
			Bar bar = new Bar();
			bar.BarName = "Datos";
			bar.Text = "Datos";
			bar.DockStyle = BarDockStyle.Top;
			bar.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(btnAnterior), new LinkPersistInfo(btnSiguiente), new LinkPersistInfo(btnGuardar)});
			Bars.Add(bar);
		}

		#region Propiedades
		public bool Active { get { return active; } set { active = value; } }
		public BLLServer BllInstance { get { return bllInstance; } set { bllInstance = value; } }
		public string ConnectionName { get { return connectionName; } set { connectionName = value; } }
		public object DataSource { get { return dataSource; } set { dataSource = value; } }
		public object EntityClasifications { get { return entityClasifications; } set { entityClasifications = value; } }
		public string ModuleName { get { return moduleName; } set { moduleName = value; } }
		public string ModulePrefix { get { return modulePrefix; } set { modulePrefix = value; } }
		public int PageSize { get { return pageSize; } set { pageSize = value; } }
		public string QueryName { get { return queryName; } set { queryName = value; } }
		public QueryParams QueryParams { get { return queryParams; } set { queryParams = value; } }
		public string User { get { return user; } set { user = value; } }
		#endregion

		/// <summary>
		/// Each button is added to Items and wired to the shared boton_ItemClick, which tells the
		/// buttons apart by reference.
		/// </summary>
		private BarButtonItem CrearBoton(string caption, string hint, int id)
		{
			BarButtonItem boton = new BarButtonItem();
			boton.Caption = caption;
			boton.Hint = hint;
			boton.Id = id;
			boton.Name = "btn" + caption;
			boton.ItemClick += new ItemClickEventHandler(boton_ItemClick);
			Items.Add(boton);
			return boton;
		}

		public void SetDataBinding(DataView pDataView)
		{
			dataView = pDataView;
		}

		/// <summary>
		/// Recuerda la capa de negocio, la conexión y los parámetros, y carga la primera página.
		/// </summary>
		public void Open(BLLServer pBll, string pConnectionName, QueryParams pQueryParams)
		{
			bllInstance = pBll;
			connectionName = pConnectionName;
			queryParams = pQueryParams;
			// Open always goes back to the first page, so a page number from earlier parameters is
			// not carried over.
			page = 1;
			CargarPagina();
			active = true;
		}

		private void CargarPagina()
		{
			// dataSource keeps the whole DataSet, but the view gets only its first table, the one
			// named after queryName.
			DataSet ds = bllInstance.GetPage(queryName, queryParams, moduleName, page, pageSize);
			dataSource = ds;
			dataView.Table = ds.Tables[0];
		}

		public void SaveData()
		{
			// Commits the row still being edited in the bound controls into the DataTable. Without
			// this, the last edit would not be saved.
			Form.BindingContext[dataView].EndCurrentEdit();
			bllInstance.SaveTable(dataView.Table, queryName, queryParams, moduleName);
		}

		private void boton_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Anterior on page 1 changes nothing, but OnUpdated is still raised below.
			if (e.Item == btnAnterior && page > 1)
			{
				page--;
				CargarPagina();
			}
			// Solo hay página siguiente cuando la actual está llena.
			else if (e.Item == btnSiguiente && dataView.Table.Rows.Count == pageSize)
			{
				// With pageSize 20, a page of exactly 20 rows moves on; a page of 13 rows stays
				// where it is.
				page++;
				CargarPagina();
			}
			else if (e.Item == btnGuardar)
				SaveData();
			// This runs after every click, including clicks that loaded or saved nothing.
			if (OnUpdated != null)
				OnUpdated(e.Item);
		}
	}
}
