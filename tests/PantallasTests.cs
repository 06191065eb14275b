/*
 * Tests CApp's form, dialog, translation and error helpers against real WinForms forms, on the
 * fresh database that Entorno builds. The test forms derive from the application's base forms, and
 * Ui supplies helpers that answer modal dialogs, send keys and click toolbar buttons. A modal
 * dialog blocks the calling test, so each test arms Ui.AlAbrir before the call that shows the
 * dialog, and the timer closes it from inside the dialog's own message loop. Data-screen tests
 * call Ui.Preparar first. The tests run one at a time because they share CApp's static fields and
 * files in ExeDir.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using RallaTor.Controls;
using RallaTor.GUI;
using RallaTor.GUI.Dialogs.MessageBoxes;
using RallaTor.GUI.FormBases;
using RallaTor.Utils;
using Xunit;

/// <summary>Pantalla de datos del módulo Pantalla (tests/Queries/Pantalla.xml), como la deriva un programa.</summary>
public class frmPantalla : frmGridToolbarBase
{
	/// <summary>
	/// Holds the button that the toolbar last passed to dbToolbar_OnUpdated, so a test can see
	/// which action reached the form.
	/// </summary>
	public BarItem ultimo;
	public frmPantalla() { Name = "frmPantalla"; dbToolbar.QueryName = "Datos"; }
	public override void dbToolbar_OnUpdated(BarItem buttonClicked) { ultimo = buttonClicked; }
	/// <summary>
	/// Exposes the protected print engine so the print test can read the page header the form
	/// built.
	/// </summary>
	public DevExpress.XtraPrinting.PrintableComponentLink Motor { get { return printEngine; } }
}

/// <summary>
/// Plain form that keeps the arguments Init received, so tests can check what CreateForm passed in.
/// </summary>
public class frmSimple : frmBase
{
	public object[] args;
	public frmSimple() { Name = "frmSimple"; }
	public override void Init(object[] pArgs) { base.Init(pArgs); args = pArgs; }
}

/// <summary>
/// Its Init always throws, which drives CreateForm down its failure path.
/// </summary>
public class frmFalla : frmBase
{
	public override void Init(object[] pArgs) { throw new Exception("falla"); }
}

static class Ui
{
	/// <summary>Llama a accion con el primer diálogo modal T que se muestre (desde su propio bucle).</summary>
	public static IDisposable AlAbrir<T>(Action<T> accion) where T : Form
	{
		// A WinForms timer ticks on the UI thread whenever a message loop runs, including the
		// nested loop of ShowDialog. That lets the callback reach a dialog while the test is still
		// blocked inside the call that opened it.
		System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
		t.Tick += delegate
		{
			// Only a form that is both visible and modal counts, so the non-modal MDI parent and
			// screens already open are never picked.
			T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && x.Modal);
			if (f == null) return;
			// The timer stops before the action runs, so the action runs once and is not
			// re-entered if it opens another modal form.
			t.Stop();
			accion(f);
		};
		t.Start();
		// The timer is returned as IDisposable so a using block can stop it when no dialog
		// appears, as the first export press does.
		return t;
	}

	/// <summary>Una tecla como la procesa el formulario: ProcessCmdKey y luego ProcessDialogKey.</summary>
	public static void Tecla(Form f, Keys k)
	{
		Message m = new Message();
		object[] a = { m, k };
		BindingFlags b = BindingFlags.Instance | BindingFlags.NonPublic;
		// ProcessCmdKey takes a ref Message, so the arguments go in through an array. The
		// dialog-key path runs only when the command-key path returns false, the same order a form
		// follows for a real key press.
		if (!(bool)typeof(Form).GetMethod("ProcessCmdKey", b).Invoke(f, a))
			typeof(Form).GetMethod("ProcessDialogKey", b).Invoke(f, new object[] { k });
	}

	/// <summary>Pulsa con el ratón el botón de la barra que muestra ese texto (un botón seleccionable toma el foco).</summary>
	public static void Pulsar(Form f, string texto)
	{
		// Searches only Button children of the bar dock controls and needs an exact text match.
		// First throws if no button has that text.
		Button b = f.Controls.OfType<BarDockControl>().SelectMany(d => d.Controls.OfType<Button>()).First(x => x.Text == texto);
		MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
		// The mouse-message lParam packs y in the high word and x in the low word, and division
		// binds tighter than the shift. For a 75 by 24 button that gives (12 << 16) | 37.
		IntPtr centro = (IntPtr)((b.Height / 2 << 16) | b.Width / 2);
		// Sends the left-button-down message straight to WndProc with the left-button flag set,
		// and then the button-up message. The pair acts like a real press, so a selectable button
		// takes focus before it clicks.
		wndProc.Invoke(b, new object[] { Message.Create(b.Handle, 0x201, (IntPtr)1, centro) });
		wndProc.Invoke(b, new object[] { Message.Create(b.Handle, 0x202, IntPtr.Zero, centro) });
	}

	/// <summary>
	/// Must run before Abrir. It points CApp at a new database and runs the Pantalla module's Crear
	/// statement, which the data tests rely on for their rows. It then shows an MDI container as
	/// MainForm, which CreateForm uses as the parent.
	/// </summary>
	public static void Preparar()
	{
		Entorno.Iniciar();
		CApp.bll.ExecuteSql("Crear", null, "Pantalla");
		CApp.MainForm = new Form { IsMdiContainer = true };
		CApp.MainForm.Show();
	}

	public static frmPantalla Abrir(params object[] args)
	{
		// With no arguments this passes null rather than an empty array. The title is the text the
		// print test expects in upper case in the header.
		return (frmPantalla)CApp.CreateForm(typeof(frmPantalla), "Clientes del día", false, args.Length == 0 ? null : args);
	}

	public static System.Collections.Generic.IEnumerable<Control> Todos(Control c)
	{
		// Yields every descendant depth-first, each parent before its children; the starting
		// control itself is left out.
		return c.Controls.Cast<Control>().SelectMany(h => new[] { h }.Concat(Todos(h)));
	}

	public static DataGridViewCell Celda(frmPantalla f, string campo)
	{
		// Takes the first child of dbGrid as the grid and throws if it is not a DataGridView. The
		// cell comes from row 0 and the first column bound to that field.
		DataGridView g = (DataGridView)f.dbGrid.Controls[0];
		return g.Rows[0].Cells.Cast<DataGridViewCell>().First(c => c.OwningColumn.DataPropertyName == campo);
	}
}

public class PantallasTests
{
	[Fact]
	public void CreateForm_abre_hijo_mdi_reusa_instancia_y_devuelve_null_si_Init_falla()
	{
		Ui.Preparar();
		// The 7 passed here should reach Init and come back as args[0].
		frmSimple f = (frmSimple)CApp.CreateForm(typeof(frmSimple), "Simple", new object[] { 7 });
		Assert.Same(CApp.MainForm, f.MdiParent);
		Assert.Equal("Simple", f.Text);
		Assert.Equal(7, f.args[0]);
		// A second request for the same form type must return the open instance, even with a
		// different title.
		Assert.Same(f, CApp.CreateForm(typeof(frmSimple), "Otra", true));
		bool avisado = false;
		// Armed before the failing call, since that call shows a message and blocks until the
		// callback closes it.
		Ui.AlAbrir<Form>(m => { avisado = true; m.DialogResult = DialogResult.OK; });
		Assert.Null(CApp.CreateForm(typeof(frmFalla), "Falla"));
		Assert.True(avisado);
	}

	[Fact]
	public void ShowMessage_solo_Aceptar_o_Si_No_con_F12_y_Esc()
	{
		Entorno.Iniciar();
		bool cancelarVisible = true;
		// With only the message and title, the Cancel button must be hidden. F12 accepts and
		// closes the dialog.
		Ui.AlAbrir<dlgMessageBox>(d => { cancelarVisible = d.btnCancelar.Visible; Ui.Tecla(d, Keys.F12); });
		CApp.ShowMessage("Hola", "Aviso", false);
		Assert.False(cancelarVisible);
		string si = null;
		Ui.AlAbrir<dlgMessageBox>(d => { si = d.btnAceptar.Text; Ui.Tecla(d, Keys.Escape); });
		// The last flag turns the box into a yes/no question: the accept button text ends in "&Si"
		// and Escape answers Cancel.
		Assert.Equal(DialogResult.Cancel, CApp.ShowMessage("¿Seguro?", "Aviso", false, true));
		Assert.EndsWith("&Si", si);
		Ui.AlAbrir<dlgMessageBox>(d => Ui.Tecla(d, Keys.F12));
		// With the flag false, F12 must answer OK.
		Assert.Equal(DialogResult.OK, CApp.ShowMessage("¿Seguro?", "Aviso", false, false));
	}

	[Fact]
	public void ValidateAccess_pide_supervisor_o_niega_si_es_restringido()
	{
		Entorno.Iniciar();
		DialogResult trasMala = DialogResult.Abort;
		Ui.AlAbrir<frmPassword>(p =>
		{
			Button aceptar = p.Controls.OfType<SimpleButton>().First(b => b.Text == "&Aceptar");
			p.textEdit1.Text = "mala";
			aceptar.PerformClick();
			// After a wrong password, DialogResult must stay None, so the password form stays open
			// for another try.
			trasMala = p.DialogResult;
			p.textEdit1.Text = "super";
			aceptar.PerformClick();
		});
		Assert.True(CApp.ValidateAccess("Reportes", "Reportes"));
		Assert.Equal(DialogResult.None, trasMala);
		// The correct password grants access and records the supervisor in CApp.Sup.
		Assert.Equal("SUPERVISOR", CApp.Sup);
		// Escape on the password form must deny access.
		Ui.AlAbrir<frmPassword>(p => Ui.Tecla(p, Keys.Escape));
		Assert.False(CApp.ValidateAccess("Reportes", "Reportes"));
		string texto = null;
		Ui.AlAbrir<dlgMessageBox>(d => { texto = d.Message.Text; d.btnAceptar.PerformClick(); });
		// With the third argument true, access is refused with a message instead of a password
		// prompt.
		Assert.False(CApp.ValidateAccess("Reportes", "Reportes", true));
		Assert.Equal("El usuario no tiene acceso a esta opción", texto);
	}

	[Fact]
	public void Pantalla_muestra_formatea_pagina_y_guarda()
	{
		Ui.Preparar();
		// With parameter TPPP at 2, the test expects a page of two rows.
		CApp.SetParam("TPPP", "2");
		frmPantalla f = Ui.Abrir();
		Assert.Equal(2, f.dataViewToolbar.Count);
		// saldo must show thousands separators and two decimals and be right aligned; alta is
		// centred and visitas is right aligned.
		Assert.Equal("1,234.50", Ui.Celda(f, "saldo").FormattedValue);
		Assert.Equal(DataGridViewContentAlignment.MiddleRight, Ui.Celda(f, "saldo").InheritedStyle.Alignment);
		Assert.Equal(DataGridViewContentAlignment.MiddleCenter, Ui.Celda(f, "alta").InheritedStyle.Alignment);
		Assert.Equal(DataGridViewContentAlignment.MiddleRight, Ui.Celda(f, "visitas").InheritedStyle.Alignment);
		DataGridView g = (DataGridView)f.dbGrid.Controls[0];
		// The grid takes focus first so the editing below goes through its editing control like
		// typed input.
		g.Focus();
		g.CurrentCell = Ui.Celda(f, "nombre");
		g.BeginEdit(true);
		g.EditingControl.Text = "Ana María";
		g.EndEdit();
		// Clicking through Pulsar moves focus to the button, which ends the cell edit before the
		// save. The saved value must then be the one read back from page 1.
		Ui.Pulsar(f, "Guardar");
		Assert.False(f.dataViewToolbar.Table.DataSet.HasChanges());
		Assert.Equal("Ana María", CApp.bll.GetPage("Datos", null, "Pantalla", 1, 1).Tables[0].Rows[0]["nombre"]);
		// Siguiente must reach OnUpdated and load the next page, whose first row has codigo
		// O'Brien. Anterior returns to the edited row.
		Ui.Pulsar(f, "Siguiente");
		Assert.Equal("Siguiente", f.ultimo.Caption);
		Assert.Equal("O'Brien", f.dataViewToolbar[0]["codigo"]);
		Ui.Pulsar(f, "Anterior");
		Assert.Equal("Ana María", f.dataViewToolbar[0]["nombre"]);
	}

	[Fact]
	public void Cerrar_con_cambios_pregunta_Si_guarda_No_descarta_Cancelar_sigue_abierta()
	{
		Ui.Preparar();
		frmPantalla f = Ui.Abrir();
		f.dataViewToolbar[0]["nombre"] = "Ana María";
		// Cancel on the unsaved-changes question must leave the form open, so it is not disposed.
		Ui.AlAbrir<Form>(m => m.DialogResult = DialogResult.Cancel);
		f.Close();
		Assert.False(f.IsDisposed);
		// Yes saves and closes; the new instance below must read the saved name back.
		Ui.AlAbrir<Form>(m => m.DialogResult = DialogResult.Yes);
		f.Close();
		Assert.True(f.IsDisposed);
		f = (frmPantalla)CApp.CreateForm(typeof(frmPantalla), "Otra");
		Assert.Equal("Ana María", f.dataViewToolbar[0]["nombre"]);
		f.dataViewToolbar[0]["nombre"] = "Nadie";
		// No closes without saving, so the stored name is still the one saved by Yes.
		Ui.AlAbrir<Form>(m => m.DialogResult = DialogResult.No);
		f.Close();
		Assert.True(f.IsDisposed);
		Assert.Equal("Ana María", CApp.bll.GetPage("Datos", null, "Pantalla", 1, 1).Tables[0].Rows[0]["nombre"]);
	}

	[Fact]
	public void Detalle_filtra_por_la_llave_del_maestro_o_usa_los_QueryParams()
	{
		Ui.Preparar();
		frmPantalla maestro = Ui.Abrir();
		// Passing a master row makes the detail load only rows matching that row's key; row 2
		// matches one row, O'Brien.
		DataRowView fila = maestro.dataViewToolbar[2];
		frmPantalla detalle = (frmPantalla)CApp.CreateForm(typeof(frmPantalla), "Detalle", new object[] { fila });
		Assert.Single(detalle.dataViewToolbar.Cast<DataRowView>());
		Assert.Equal("O'Brien", detalle.dataViewToolbar[0]["codigo"]);
		// A new master row whose key "Z" matches nothing gives an empty detail.
		DataRowView nueva = maestro.dataViewToolbar.AddNew();
		nueva["codigo"] = "Z";
		nueva.EndEdit();
		detalle = (frmPantalla)CApp.CreateForm(typeof(frmPantalla), "Detalle", new object[] { nueva });
		Assert.Empty(detalle.dataViewToolbar.Cast<DataRowView>());
		QueryParams qp = new QueryParams();
		// Passing QueryParams instead applies its condition, visitas > 2, and the test expects two
		// rows.
		qp.AddRecursiveConditionParam(QueryParams.PredefinedTags.DetailRelationTag, "AND", "visitas", ">", "2");
		detalle = (frmPantalla)CApp.CreateForm(typeof(frmPantalla), "Detalle", new object[] { qp });
		Assert.Equal(2, detalle.dataViewToolbar.Count);
	}

	[Fact]
	public void Imprimir_muestra_vista_previa_con_el_titulo_en_mayusculas()
	{
		Ui.Preparar();
		frmPantalla f = Ui.Abrir();
		// The header's first content must be the window title in upper case, and a visible "Vista
		// preliminar" preview must be open.
		Ui.Pulsar(f, "print");
		Assert.Equal("CLIENTES DEL DÍA", f.Motor.PageHeaderFooter.Header.Content[0]);
		Assert.Contains(Application.OpenForms.OfType<Form>(), v => v.Text == "Vista preliminar" && v.Visible);
	}

	[Fact]
	public void Exportar_escribe_el_xls_solo_con_la_rejilla_enfocada()
	{
		Ui.Preparar();
		frmPantalla f = Ui.Abrir();
		string archivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
		bool pidio = false;
		// With the grid not focused, Export must not open a save dialog. Disposing the timer stops
		// it waiting.
		using (Ui.AlAbrir<Form>(d => { pidio = true; d.DialogResult = DialogResult.Cancel; }))
			Ui.Pulsar(f, "Exportar a Excel");
		Assert.False(pidio);
		f.dbGrid.Controls[0].Focus();
		using (Ui.AlAbrir<Form>(d =>
		{
			// Types the target path into the dialog's empty combo box and presses Save.
			Ui.Todos(d).OfType<ComboBox>().First(c => c.Text == "").Text = archivo;
			Ui.Todos(d).OfType<Button>().First(b => b.Text == "Save").PerformClick();
		}))
			Ui.Pulsar(f, "Exportar a Excel");
		using (FileStream s = File.OpenRead(archivo))
		{
			NPOI.SS.UserModel.ISheet hoja = new NPOI.HSSF.UserModel.HSSFWorkbook(s).GetSheetAt(0);
			// LastRowNum is zero-based, so four rows are expected. The second row's second cell
			// must read Ana.
			Assert.Equal(3, hoja.LastRowNum);
			Assert.Equal("Ana", hoja.GetRow(1).Cells.Select(c => c.ToString()).ElementAt(1));
		}
	}

	[Fact]
	public void TraducirForm_traduce_controles_y_barras_con_el_diccionario()
	{
		Entorno.Iniciar();
		string diccionario = CApp.ExeDir + CApp.idioma + ".xml";
		// With no dictionary file, a lookup returns the word as given and creates the file.
		File.Delete(diccionario);
		Assert.Equal("Cliente", CApp.TraducirPalabra("Cliente"));
		Assert.True(File.Exists(diccionario));
		// A dictionary in which each entry, under any element name, pairs a frase with its
		// traduccion.
		File.WriteAllText(diccionario, "<Palabras><C><frase>Cliente</frase><traduccion>Customer</traduccion></C>"
			+ "<D><frase>Datos</frase><traduccion>Data</traduccion></D><G><frase>Guardar</frase><traduccion>Save</traduccion></G>"
			+ "<N><frase>Nombre</frase><traduccion>Name</traduccion></N><S><frase>Saldo</frase><traduccion>Balance</traduccion></S>"
			+ "<T><frase>Total</frase><traduccion>Sum</traduccion></T><A><frase>Activo</frase><traduccion>Active</traduccion></A></Palabras>");
		Form form = new Form();
		LabelControl etiqueta = new LabelControl { Text = "Cliente" };
		CheckEdit activo = new CheckEdit { Text = "Activo" };
		DevExpress.XtraTab.XtraTabControl pestanas = new DevExpress.XtraTab.XtraTabControl();
		pestanas.TabPages.Add(new DevExpress.XtraTab.XtraTabPage { Text = "Datos" });
		DevExpress.XtraGrid.GridControl rejilla = new DevExpress.XtraGrid.GridControl();
		DevExpress.XtraGrid.Views.Grid.GridView vista = new DevExpress.XtraGrid.Views.Grid.GridView();
		rejilla.MainView = vista;
		vista.Columns.Add(new GridColumn { Caption = "Nombre", FieldName = "nombre" });
		DevExpress.XtraLayout.LayoutControl diseno = new DevExpress.XtraLayout.LayoutControl();
		DevExpress.XtraLayout.LayoutControlGroup grupo = new DevExpress.XtraLayout.LayoutControlGroup { Text = "Datos" };
		grupo.Items.Add(new DevExpress.XtraLayout.LayoutControlItem { Text = "Cliente" });
		diseno.Root.Items.Add(grupo);
		DevExpress.XtraVerticalGrid.VGridControl vertical = new DevExpress.XtraVerticalGrid.VGridControl();
		DevExpress.XtraVerticalGrid.Rows.EditorRow saldo = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
		saldo.Properties.Caption = "Saldo";
		DevExpress.XtraVerticalGrid.Rows.EditorRow total = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
		total.Properties.Caption = "Total";
		saldo.ChildRows.Add(total);
		vertical.Rows.Add(saldo);
		// The second tree is bound to a DataTable; the test expects its node, and the numeric node
		// in the first tree, to stay untranslated.
		DevExpress.XtraTreeList.TreeList arbol = new DevExpress.XtraTreeList.TreeList(), enlazado = new DevExpress.XtraTreeList.TreeList { DataSource = new DataTable() };
		DevExpress.XtraTreeList.Nodes.TreeListNode[] nodos = { new DevExpress.XtraTreeList.Nodes.TreeListNode(), new DevExpress.XtraTreeList.Nodes.TreeListNode(), new DevExpress.XtraTreeList.Nodes.TreeListNode() };
		nodos[0].SetValue(0, "Cliente");
		nodos[1].SetValue(0, 5);
		nodos[2].SetValue(0, "Cliente");
		arbol.Nodes.AddRange(new[] { nodos[0], nodos[1] });
		enlazado.Nodes.Add(nodos[2]);
		form.Controls.AddRange(new Control[] { etiqueta, activo, pestanas, rejilla, diseno, vertical, arbol, enlazado });
		BarManager barras = new BarManager();
		BarButtonItem guardar = new BarButtonItem { Caption = "Guardar" };
		barras.Items.Add(guardar);
		Bar bar = new Bar();
		bar.LinksPersistInfo.Add(new LinkPersistInfo(guardar));
		barras.Bars.Add(bar);
		barras.Form = form;
		// Labels, check boxes, tab pages, grid columns, layout groups and items, vertical-grid
		// rows with their child rows, and bar items must all be translated.
		CApp.TraducirForm(form, barras);
		Assert.Equal(new[] { "Customer", "Active", "Data", "Name", "Data", "Customer", "Balance", "Sum", "Save" },
			new[] { etiqueta.Text, activo.Text, pestanas.TabPages[0].Text, vista.Columns[0].Caption, grupo.Text,
				grupo.Items.Cast<DevExpress.XtraLayout.BaseLayoutItem>().First().Text, saldo.Properties.Caption, total.Properties.Caption, guardar.Caption });
		Assert.Equal(new object[] { "Customer", 5, "Cliente" }, nodos.Select(n => n.GetValue(0)));
		UserControl control = new UserControl();
		control.Controls.Add(new LabelControl { Text = "Nombre" });
		LLToolbar toolbar = new LLToolbar();
		// A UserControl with an LLToolbar in place of a bar manager must also translate.
		CApp.TraducirForm(control, toolbar);
		Assert.Equal("Name", control.Controls[0].Text);
		Assert.Equal("Desconocida", CApp.TraducirPalabra("Desconocida"));
		string[] mensaje = null;
		Ui.AlAbrir<dlgMessageBox>(d => { mensaje = new[] { d.Title.Text, d.Message.Text }; d.btnAceptar.PerformClick(); });
		// With the flag true, ShowMessage translates both the title and the message.
		CApp.ShowMessage("Cliente", "Datos", true);
		Assert.Equal(new[] { "Data", "Customer" }, mensaje);
	}

	[Fact]
	public void Pantalla_restaura_el_diseno_del_modulo()
	{
		Ui.Preparar();
		// A file named after the module and grid view in ExeDir must restore the layout. Only
		// nombre is expected, with its new caption. The file is removed in finally so the other
		// tests open with the default layout.
		File.WriteAllText(CApp.ExeDir + "Pantalla.gridView1.xml", "<Layout><Column FieldName=\"nombre\" Caption=\"Nombre completo\" Width=\"150\" Visible=\"true\"/></Layout>");
		try
		{
			frmPantalla f = Ui.Abrir();
			Assert.Equal(new[] { "Nombre completo" }, ((DataGridView)f.dbGrid.Controls[0]).Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
		}
		finally { File.Delete(CApp.ExeDir + "Pantalla.gridView1.xml"); }
	}

	[Fact]
	public void F1_abre_la_ayuda_en_su_pagina_de_bienvenida()
	{
		Ui.Preparar();
		string llamada = Path.GetTempFileName(), visor = llamada + ".sh";
		File.WriteAllText(visor, "#!/bin/sh\necho \"$1\" > " + llamada + "\n");
		System.Diagnostics.Process.Start("chmod", "+x " + visor).WaitForExit();
		Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", visor);
		Ui.Tecla(CApp.CreateForm(typeof(frmSimple), "Simple"), Keys.F1);
		// The viewer runs in another process, so this polls up to 50 times at 100 ms, about 5
		// seconds, until the file has content.
		for (int i = 0; i < 50 && new FileInfo(llamada).Length == 0; i++) Thread.Sleep(100);
		Assert.EndsWith("ayuda/ayuda.chm::/Bienvenidos.htm", File.ReadAllText(llamada).Trim());
	}

	[Fact]
	public void Error_no_manejado_se_registra_y_de_ORA_20000_muestra_solo_el_texto()
	{
		Entorno.Iniciar();
		string bitacora = Path.GetTempFileName();
		CApp.EventLog = new LLEventLog(bitacora);
		string texto = null;
		Ui.AlAbrir<dlgMessageBox>(d => { texto = d.Message.Text; d.btnAceptar.PerformClick(); });
		// For an ORA-20000 error, only the text after the prefix and before the next line break
		// must be shown.
		new CustomExceptionHandler().OnThreadException(null, new ThreadExceptionEventArgs(new Exception("ORA-20000: Saldo insuficiente\nORA-06512: en línea 1")));
		Assert.Equal("Saldo insuficiente", texto);
		// Any form is accepted here, and its text is read from the message label if it is a
		// message box.
		Ui.AlAbrir<Form>(m => { texto = m is dlgMessageBox ? ((dlgMessageBox)m).Message.Text : m.Text; m.DialogResult = DialogResult.OK; });
		new CustomExceptionHandler().OnThreadException(null, new ThreadExceptionEventArgs(new Exception("ORA-20000: Caja cerrada\n")));
		Assert.Equal("Caja cerrada", texto);
		bool mostrado = false;
		Ui.AlAbrir<Form>(m => { mostrado = true; m.DialogResult = DialogResult.OK; });
		// A general exception must still show a form and be written to the event log file.
		new CustomExceptionHandler().OnThreadException(null, new ThreadExceptionEventArgs(new Exception("Otra falla")));
		Assert.True(mostrado);
		Assert.Contains("Otra falla", File.ReadAllText(bitacora));
	}
}
