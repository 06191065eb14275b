// Sustituto de la suite WinForms de DevExpress: editores (XtraEditors), pestañas (XtraTab) y
// diseño (XtraLayout).
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
	public class TextEdit : TextBox
	{
		public TextEdit() { Properties = new RepositoryItemTextEdit(this); }
		public RepositoryItemTextEdit Properties { get; private set; }
	}
	public class RepositoryItemTextEdit
	{
		TextBox caja;
		internal RepositoryItemTextEdit(TextBox caja) { this.caja = caja; }
		public char PasswordChar { get { return caja.PasswordChar; } set { caja.PasswordChar = value; } }
	}
	public class SimpleButton : Button { }
	public class LabelControl : Label { }

	// No es un CheckBox: lo contiene y muestra su texto
	public class CheckEdit : Control
	{
		CheckBox caja = new CheckBox { Dock = DockStyle.Fill };
		public CheckEdit() { Controls.Add(caja); }
		public override string Text { get { return caja.Text; } set { caja.Text = value; } }
	}
	/// <summary>
	/// Items here are only kept in a list and no radio buttons are created for them, while the
	/// DevExpress RadioGroup draws one button per item.
	/// </summary>
	public class RadioGroup : Control
	{
		public RepositoryItemRadioGroup Properties { get; } = new RepositoryItemRadioGroup();
	}
	public class RepositoryItemRadioGroup
	{
		public List<Controls.RadioGroupItem> Items { get; } = new List<Controls.RadioGroupItem>();
	}
	public class SplitContainerControl : Control { }

	/// <summary>
	/// Shows the plain WinForms MessageBox rather than the skinned DevExpress dialog.
	/// </summary>
	public static class XtraMessageBox
	{
		public static DialogResult Show(string text) { return MessageBox.Show(text); }
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(text, caption, buttons, icon);
		}
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(owner, text, caption, buttons, icon);
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public class RadioGroupItem { public string Description { get; set; } }
}

namespace DevExpress.XtraTab
{
	public class XtraTabControl : TabControl { }
	public class XtraTabPage : TabPage { }
}

namespace DevExpress.XtraLayout
{
	public class LayoutControl : Control
	{
		public LayoutControlGroup Root { get; set; } = new LayoutControlGroup();
	}
	public class BaseLayoutItem { public string Text { get; set; } }
	public class LayoutControlItem : BaseLayoutItem { }
	public class LayoutControlGroup : BaseLayoutItem
	{
		public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
	}
}
