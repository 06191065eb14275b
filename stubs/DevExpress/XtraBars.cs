// Sustituto de la suite WinForms de DevExpress: barras (XtraBars) y paneles acoplables (Docking).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
	public enum BarLinkUserDefines { None, PaintStyle }
	public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item) { Item = item; }
		public BarItem Item { get; private set; }
	}

	// Colección que avisa de cada elemento agregado
	public class Coleccion<T> : Collection<T>
	{
		internal Action<T> alAgregar;
		public void AddRange(T[] items) { foreach (T x in items) Add(x); }
		protected override void InsertItem(int i, T x) { base.InsertItem(i, x); if (alAgregar != null) alAgregar(x); }
	}

	public class BarManager : Component, ISupportInitialize
	{
		Control form;
		bool iniciando;
		BarDockControl dock;

		public BarManager()
		{
			Bars.alAgregar = b => { b.Manager = this; Mostrar(); };
			Items.alAgregar = i => i.Manager = this;
		}
		public BarManager(IContainer container) : this() { container.Add(this); }

		public Coleccion<Bar> Bars { get; } = new Coleccion<Bar>();
		public Coleccion<BarItem> Items { get; } = new Coleccion<BarItem>();
		public int MaxItemId { get; set; }
		public Control Form
		{
			get { return form; }
			set
			{
				form = value;
				if (value == null) return;
				// Every bar ends up in this single top dock and Bar.DockStyle is ignored, whereas
				// DevExpress docks each bar by its DockStyle.
				if (dock == null) dock = new BarDockControl { Manager = this, Dock = DockStyle.Top, Height = 30 };
				value.Controls.Add(dock);
				dock.SendToBack();
				// La barra se acopla antes que los controles agregados después
				value.ControlAdded += (s, e) => { if (dock.Parent == s && e.Control != dock) dock.SendToBack(); };
				Mostrar();
			}
		}
		public void BeginInit() { iniciando = true; }
		public void EndInit() { iniciando = false; Mostrar(); }

		// Un botón por cada enlace de cada barra, en orden
		internal void Mostrar()
		{
			if (iniciando || dock == null) return;
			dock.SuspendLayout();
			dock.Controls.Clear();
			foreach (Bar b in Bars)
				foreach (LinkPersistInfo l in b.LinksPersistInfo)
				{
					BarItem it = l.Item;
					if (it.Manager == null) it.Manager = this;
					Button bt = new BotonBarra { Text = it.Caption, Tag = it };
					bt.Click += (s, e) => it.Clic(this);
					dock.Controls.Add(bt);
				}
			dock.ResumeLayout();
		}
		internal void Texto(BarItem it)
		{
			if (dock == null) return;
			foreach (Control c in dock.Controls) if (c.Tag == it) c.Text = it.Caption;
			dock.PerformLayout();
		}
	}

	// Botón de una barra: como los de DevExpress, no quita el foco a los controles del formulario
	class BotonBarra : Button
	{
		public BotonBarra() { SetStyle(ControlStyles.Selectable, false); }
	}

	public class BarDockControl : Control
	{
		public BarManager Manager { get; internal set; }
		protected override void OnLayout(LayoutEventArgs e)
		{
			int x = 2;
			foreach (Control c in Controls)
			{
				c.Bounds = new Rectangle(x, 2, Math.Max(75, TextRenderer.MeasureText(c.Text, c.Font).Width + 16), 24);
				x += c.Width + 2;
			}
		}
	}

	public class Bar
	{
		public Bar() { LinksPersistInfo.alAgregar = l => { if (Manager != null) Manager.Mostrar(); }; }
		public BarManager Manager { get; set; }
		public string BarName { get; set; }
		public string Text { get; set; }
		public int DockCol { get; set; }
		public int DockRow { get; set; }
		public BarDockStyle DockStyle { get; set; }
		public int Offset { get; set; }
		public Coleccion<LinkPersistInfo> LinksPersistInfo { get; } = new Coleccion<LinkPersistInfo>();
	}

	public class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item) { Item = item; }
		/// <summary>
		/// userDefines and paintStyle are dropped here; in DevExpress they set the link's paint
		/// style.
		/// </summary>
		public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, BarItemPaintStyle paintStyle) : this(item) { }
		public BarItem Item { get; set; }
	}

	public class BarItem
	{
		string caption = "";
		public BarManager Manager { get; set; }
		public string Caption
		{
			get { return caption; }
			set { caption = value; if (Manager != null) Manager.Texto(this); }
		}
		/// <summary>
		/// The hint is only stored and is never shown, whereas DevExpress shows it as the item's
		/// tooltip.
		/// </summary>
		public string Hint { get; set; } = "";
		public int Id { get; set; }
		public string Name { get; set; }
		public int ImageIndex { get; set; }
		public event ItemClickEventHandler ItemClick;
		internal void Clic(BarManager m) { if (ItemClick != null) ItemClick(m, new ItemClickEventArgs(this)); }
	}

	public class BarButtonItem : BarItem { }
	public class BarSubItem : BarItem { }
}

namespace DevExpress.XtraBars.Docking
{
	public class DockManager : Component, ISupportInitialize
	{
		public Control Form { get; set; }
		public List<string> TopZIndexControls { get; } = new List<string>();
		public void BeginInit() { }
		public void EndInit() { }
	}
	public class DockPanel : Control { }
	public class ControlContainer : Control { }
	public class AutoHideContainer : Control { }
}
