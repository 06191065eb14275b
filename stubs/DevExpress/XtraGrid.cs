// Sustituto de la suite WinForms de DevExpress: rejilla (XtraGrid), sus vistas, columnas y la
// exportación a Excel (XtraExport), más los tipos comunes de DevExpress.Data y DevExpress.Utils.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraExport;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace DevExpress.Data
{
	public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.Utils
{
	public enum HorzAlignment { Default, Near, Center, Far }
	public enum VertAlignment { Default, Top, Center, Bottom }
	public enum FormatType { None, Numeric, DateTime, Custom }
	public class FormatInfo
	{
		public FormatType FormatType { get; set; }
		public string FormatString { get; set; }
	}
	public class TextOptions { public HorzAlignment HAlignment { get; set; } }
	public class AppearanceObject { public TextOptions TextOptions { get; } = new TextOptions(); }
	public class ImageCollectionStreamer { }
	public class ViewStyleEx
	{
		public ViewStyleEx(string name, string parentName, string fontName, bool useBackColor, bool useForeColor, bool useFont,
			HorzAlignment hAlignment, VertAlignment vAlignment, Image image, Color backColor, Color foreColor, Color backColor2, LinearGradientMode gradientMode)
		{
			Name = name; HAlignment = hAlignment; VAlignment = vAlignment; BackColor = backColor; ForeColor = foreColor;
		}
		public string Name { get; set; }
		public HorzAlignment HAlignment { get; set; }
		public VertAlignment VAlignment { get; set; }
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
	}
	public class StyleCollection : Dictionary<string, ViewStyleEx>
	{
		public void AddReplace(string name, ViewStyleEx style) { this[name] = style; }
	}
}

namespace DevExpress.XtraGrid
{
	public enum FormatConditionEnum { None, Between }
	public class StyleFormatCondition { public FormatConditionEnum Condition { get; set; } }
	public class GridLevelNode { public BaseView LevelTemplate { get; set; } }

	// Muestra su origen de datos con un DataGridView hijo (Controls[0])
	public class GridControl : Control, ISupportInitialize
	{
		internal DataGridView dgv = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false };
		object ds;
		BaseView vista;

		public GridControl() { Controls.Add(dgv); }

		public object DataSource
		{
			get { return ds; }
			set
			{
				if (ds is IBindingList) ((IBindingList)ds).ListChanged -= Cambio;
				ds = value;
				if (ds is IBindingList) ((IBindingList)ds).ListChanged += Cambio;
				Reconstruir();
			}
		}
		public BaseView MainView
		{
			get { return vista; }
			set { vista = LevelTree.LevelTemplate = value; if (value != null) value.GridControl = this; Reconstruir(); }
		}
		/// <summary>
		/// Always returns the main view; in DevExpress this is the view that has focus, which may
		/// be a detail view.
		/// </summary>
		public BaseView FocusedView { get { return vista; } }
		public GridLevelNode LevelTree { get; } = new GridLevelNode();
		public List<BaseView> ViewCollection { get; } = new List<BaseView>();
		public StyleCollection Styles { get; } = new StyleCollection();
		/// <summary>
		/// A bare control that is never added to the grid, whereas the DevExpress one is a record
		/// navigator bar the grid can show.
		/// </summary>
		public Control EmbeddedNavigator { get; } = new Control();
		public new bool Focused { get { return ContainsFocus; } }
		public void BeginInit() { }
		public void EndInit() { }

		void Cambio(object s, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.Reset && dgv.DataSource == null) Reconstruir();
		}

		internal PropertyDescriptorCollection Campos()
		{
			try { return ListBindingHelper.GetListItemProperties(ds); }
			catch { return PropertyDescriptorCollection.Empty; }
		}
		internal IList Filas()
		{
			// Count falla en una DataView sin tabla
			try { IList l = ListBindingHelper.GetList(ds) as IList; return l != null && l.Count >= 0 ? l : new object[0]; }
			catch { return new object[0]; }
		}

		// Vuelve a crear las columnas del DataGridView a partir de las de la vista
		internal void Reconstruir()
		{
			GridView gv = vista as GridView;
			dgv.DataSource = null;
			dgv.Columns.Clear();
			if (gv == null || ds == null || Campos().Count == 0) return;
			foreach (GridColumn c in gv.Columns)
			{
				DataGridViewColumn dc = new DataGridViewTextBoxColumn { DataPropertyName = c.FieldName, HeaderText = c.Caption, Visible = c.Visible, Width = Math.Max(c.Width, 5), Tag = c };
				dc.DefaultCellStyle.Alignment = new[] { DataGridViewContentAlignment.NotSet, DataGridViewContentAlignment.MiddleLeft,
					DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleRight }[(int)c.AppearanceCell.TextOptions.HAlignment];
				dc.DefaultCellStyle.Format = c.DisplayFormat.FormatString;
				dgv.Columns.Add(dc);
			}
			dgv.AllowUserToAddRows = gv.OptionsView.NewItemRowPosition != NewItemRowPosition.None;
			dgv.DataSource = ds;
		}
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public class GridColumn
	{
		public string FieldName { get; set; }
		public string Caption { get; set; }
		public bool Visible { get; set; } = true;
		public int Width { get; set; } = 75;
		public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public class BaseView : ISupportInitialize
	{
		public string Name { get; set; }
		public GridControl GridControl { get; set; }
		public GridViewExportLink CreateExportLink(IExportProvider provider)
		{
			return this is GridView ? new GridViewExportLink((GridView)this, provider) : null;
		}
		public void BeginInit() { }
		public void EndInit() { }
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum NewItemRowPosition { None, Top, Bottom }
	public class GridOptionsView
	{
		/// <summary>
		/// Only stored here: columns keep their own Width, while DevExpress stretches the columns
		/// to fill the view when this is true.
		/// </summary>
		public bool ColumnAutoWidth { get; set; } = true;
		public NewItemRowPosition NewItemRowPosition { get; set; }
	}

	public class GridView : BaseView
	{
		List<GridColumn> cols = new List<GridColumn>();

		// Sin columnas, se toman de los campos de los datos enlazados
		public List<GridColumn> Columns
		{
			get
			{
				if (cols.Count == 0 && GridControl != null)
					foreach (PropertyDescriptor p in GridControl.Campos())
						if (!typeof(IList).IsAssignableFrom(p.PropertyType)) cols.Add(new GridColumn { FieldName = p.Name, Caption = p.Name });
				return cols;
			}
		}
		/// <summary>
		/// Conditions are stored but never applied to cell appearance, unlike DevExpress.
		/// </summary>
		public List<DevExpress.XtraGrid.StyleFormatCondition> FormatConditions { get; } = new List<DevExpress.XtraGrid.StyleFormatCondition>();
		/// <summary>
		/// No group panel is drawn here, so this text is never shown, unlike in DevExpress.
		/// </summary>
		public string GroupPanelText { get; set; }
		public GridOptionsView OptionsView { get; } = new GridOptionsView();

		DataGridView Dgv { get { return GridControl == null ? null : GridControl.dgv; } }

		public void BestFitColumns()
		{
			if (Dgv == null) return;
			Dgv.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
			foreach (DataGridViewColumn dc in Dgv.Columns) ((GridColumn)dc.Tag).Width = dc.Width;
		}
		public void PostEditor() { if (Dgv != null) Dgv.EndEdit(); }
		public void UpdateCurrentRow()
		{
			if (Dgv != null && Dgv.CurrentRow != null && Dgv.CurrentRow.DataBoundItem is IEditableObject)
				((IEditableObject)Dgv.CurrentRow.DataBoundItem).EndEdit();
		}

		// Lee <Layout><Column FieldName=".." Caption=".." Width=".." Visible=".."/></Layout>
		public void RestoreLayoutFromXml(string xmlFile)
		{
			// Layout files saved by DevExpress use its own serializer format, which this reader
			// does not understand; only the simple schema above is read.
			XmlDocument doc = new XmlDocument();
			doc.Load(xmlFile);
			foreach (XmlElement e in doc.SelectNodes("/Layout/Column"))
			{
				string f = e.GetAttribute("FieldName");
				GridColumn c = Columns.Find(x => x.FieldName == f);
				if (c == null) cols.Add(c = new GridColumn { FieldName = f, Caption = f });
				if (e.HasAttribute("Caption")) c.Caption = e.GetAttribute("Caption");
				if (e.HasAttribute("Width")) c.Width = int.Parse(e.GetAttribute("Width"));
				if (e.HasAttribute("Visible")) c.Visible = bool.Parse(e.GetAttribute("Visible"));
			}
			if (GridControl != null) GridControl.Reconstruir();
		}

		internal List<GridColumn> Visibles() { return Columns.FindAll(c => c.Visible); }

		// Texto mostrado de cada fila de datos en las columnas visibles
		internal List<string[]> Textos()
		{
			List<string[]> res = new List<string[]>();
			if (GridControl == null) return res;
			PropertyDescriptorCollection campos = GridControl.Campos();
			List<GridColumn> vis = Visibles();
			foreach (object o in GridControl.Filas())
				res.Add(vis.ConvertAll(c =>
				{
					PropertyDescriptor p = campos.Find(c.FieldName ?? "", true);
					object v = p == null ? null : p.GetValue(o);
					return v is IFormattable && !string.IsNullOrEmpty(c.DisplayFormat.FormatString)
						? ((IFormattable)v).ToString(c.DisplayFormat.FormatString, null) : Convert.ToString(v);
				}).ToArray());
			return res;
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
	public class GridHitInfo { }
}

namespace DevExpress.XtraGrid.Views.Layout
{
	public class LayoutView : BaseView { }
}

namespace DevExpress.XtraGrid.Design
{
	public class XAppearances
	{
		public XAppearances(string fileName) { FileName = fileName; }
		public string FileName { get; private set; }
	}
}

namespace DevExpress.XtraExport
{
	public interface IExportProvider { }
	public class ExportXlsProvider : IExportProvider
	{
		public ExportXlsProvider(string fileName) { FileName = fileName; }
		public string FileName { get; private set; }
	}
}

namespace DevExpress.XtraGrid.Export
{
	// Escribe un .xls (HSSF): títulos de las columnas visibles y luego cada fila de la vista
	public class GridViewExportLink
	{
		GridView vista;
		IExportProvider destino;
		public GridViewExportLink(GridView view, IExportProvider provider) { vista = view; destino = provider; }
		public bool ExportAll { get; set; }
		public bool ExpandAll { get; set; }
		public void ExportTo(bool closeFile)
		{
			HSSFWorkbook libro = new HSSFWorkbook();
			ISheet hoja = libro.CreateSheet("Hoja1");
			List<string[]> filas = vista.Textos();
			filas.Insert(0, vista.Visibles().ConvertAll(c => c.Caption).ToArray());
			for (int i = 0; i < filas.Count; i++)
			{
				IRow r = hoja.CreateRow(i);
				for (int j = 0; j < filas[i].Length; j++) r.CreateCell(j).SetCellValue(filas[i][j]);
			}
			// Only an ExportXlsProvider works here, since any other provider fails this cast,
			// whereas DevExpress exports through any of its providers.
			using (FileStream fs = File.Create(((ExportXlsProvider)destino).FileName)) libro.Write(fs);
		}
	}
}
