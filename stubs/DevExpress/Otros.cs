// Sustituto de la suite WinForms de DevExpress: apariencia (LookAndFeel), NavBar, TreeList,
// PivotGrid y VerticalGrid; solo guardan lo que reciben.
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.LookAndFeel
{
	public class UserLookAndFeel
	{
		public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
		public string Style { get; private set; }
		public string SkinName { get; private set; }
		public void SetDefaultStyle() { Style = "Default"; }
		public void SetWindowsXPStyle() { Style = "WindowsXP"; }
		public void SetFlatStyle() { Style = "Flat"; }
		public void SetUltraFlatStyle() { Style = "UltraFlat"; }
		public void SetOffice2003Style() { Style = "Office2003"; }
		/// <summary>
		/// This only records the skin name, whereas DevExpress repaints every control that uses the
		/// default look and feel.
		/// </summary>
		public void SetSkinStyle(string skinName) { Style = "Skin"; SkinName = skinName; }
	}
}

namespace DevExpress.XtraNavBar
{
	public enum NavBarGroupStyle { Default, ControlContainer }
	public class NavBarControl : Control
	{
		public List<NavBarGroup> Groups { get; } = new List<NavBarGroup>();
		public List<NavBarItem> Items { get; } = new List<NavBarItem>();
	}
	public class NavBarGroup
	{
		public string Caption { get; set; }
		public NavBarGroupStyle GroupStyle { get; set; }
		public NavBarGroupControlContainer ControlContainer { get; set; }
	}
	public class NavBarItem { public string Caption { get; set; } }
	public class NavBarGroupControlContainer : Control { }
}

namespace DevExpress.XtraTreeList
{
	public class TreeList : Control
	{
		public List<Columns.TreeListColumn> Columns { get; } = new List<Columns.TreeListColumn>();
		public Nodes.TreeListNodes Nodes { get; } = new Nodes.TreeListNodes();
		public object DataSource { get; set; }
	}
}

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListColumn { public string Caption { get; set; } }
}

namespace DevExpress.XtraTreeList.Nodes
{
	public class TreeListNodes : List<TreeListNode> { }
	public class TreeListNode
	{
		Dictionary<object, object> valores = new Dictionary<object, object>();
		public TreeListNodes Nodes { get; } = new TreeListNodes();
		public bool HasChildren { get { return Nodes.Count > 0; } }
		public void SetValue(object columnID, object value) { valores[columnID] = value; }
		public object GetValue(object columnID)
		{
			object v;
			return valores.TryGetValue(columnID, out v) ? v : null;
		}
		public string GetDisplayText(object columnID) { return System.Convert.ToString(GetValue(columnID)); }
	}
}

namespace DevExpress.XtraTreeList.Design
{
	public class XAppearances
	{
		public XAppearances(string fileName) { FileName = fileName; }
		public string FileName { get; private set; }
	}
}

namespace DevExpress.XtraPivotGrid
{
	public class PivotGridControl : Control { }
}

namespace DevExpress.XtraVerticalGrid
{
	public class VGridControlBase : Control
	{
		public void FocusFirst() { }
		/// <summary>
		/// This is empty here; in DevExpress it posts the focused record's pending edits to the
		/// data source.
		/// </summary>
		public void UpdateFocusedRecord() { }
	}
	public class VGridControl : VGridControlBase
	{
		public List<Rows.BaseRow> Rows { get; } = new List<Rows.BaseRow>();
	}
}

namespace DevExpress.XtraVerticalGrid.Rows
{
	public class RowProperties { public string Caption { get; set; } }
	public class BaseRow
	{
		public RowProperties Properties { get; } = new RowProperties();
		public List<BaseRow> ChildRows { get; } = new List<BaseRow>();
	}
	public class EditorRow : BaseRow { }
}

namespace DevExpress.XtraVerticalGrid.Design
{
	public class XAppearances
	{
		public XAppearances(string fileName) { FileName = fileName; }
		public string FileName { get; private set; }
	}
}
