/*
 * Translates the visible text of WinForms and DevExpress screens through a per-language
 * dictionary, and records every phrase it cannot translate in the database. The constructor loads
 * the dictionary from an XML file named after the language into a DataSet, creating a seed file
 * when none exists. The public Traducir overloads walk a form's, user control's or list's direct
 * children, and hand each container to a matching helper (GroupBox, Panel, dockingPanel, XtraTab
 * and others), which recurse into one another. Along the way, captions go through traduccion,
 * which reads only the in-memory DataSet and, on a miss, registers the phrase through CApp.bll
 * before returning it unchanged. exportarXML builds a DataSet in the same table-per-letter shape
 * straight from the database.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid.Columns;
using System.Xml;
using System.IO;
using RallaTor.DAL.Oracle.Idioma;
using System.Data.OracleClient;

namespace RallaTor.GUI
{
    public partial class Idioma
    {
        protected string paramValue;
        protected string tag;

        /// <summary>
        /// Dictionary cache filled only by the constructor. traduccion looks phrases up in a table
        /// named after the phrase's upper-case first letter, or in "Especial", and reads the
        /// columns Frase and Traduccion; exportarXML produces tables in that same layout.
        /// </summary>
        DataSet dsPalabras;

        /// <summary>
        /// Language name. It is used both as the XML file name and as the "idioma" parameter of the
        /// CodigoIdioma lookup when untranslated phrases are registered.
        /// </summary>
        string idioma;
        /// <summary>
        /// Any failure while reading or writing the file propagates out of the constructor, because
        /// nothing here catches it.
        /// </summary>
        public Idioma(string idioma)
        {
            this.idioma = idioma;
            dsPalabras = new DataSet();

            XmlDataDocument odXML = new XmlDataDocument();

            // The path is plain concatenation, so CApp.ExeDir has to end with a directory
            // separator for the file to sit inside that folder; "es" would give ExeDir + "es.xml".
            if (new FileInfo(CApp.ExeDir + idioma + ".xml").Exists)
            {
              

                // ReadXml infers the schema from the file, so each repeated element under the root
                // becomes a DataTable named after that element (A, B, …, Especial), with one
                // column per child element.
                odXML.DataSet.ReadXml(CApp.ExeDir + idioma + ".xml");
                dsPalabras = odXML.DataSet;
            }
            else
            {               
                // Seed dictionary with a single table "A" holding one "@@" row. After this, only
                // the "A" table exists, so for a phrase starting with any other letter the table
                // lookup in traduccion yields null, throws, and falls through to the database
                // registration step.
                XmlDocument doc = new XmlDocument();

                StringBuilder sb = new StringBuilder();

                sb.Append("<Palabras>");
                sb.Append("<A>");
                sb.Append("<frase>@@</frase>");
                sb.Append("<traduccion>@@</traduccion>");
                sb.Append("</A>");
                sb.Append("</Palabras>");

                doc.LoadXml(sb.ToString());
                // The seed is written to disk and then read back the same way as an existing file,
                // so the DataSet shape does not depend on which branch ran, and the next run finds
                // the file.
                doc.Save(CApp.ExeDir + this.idioma + ".xml");

                odXML.DataSet.ReadXml(CApp.ExeDir + idioma + ".xml");
                dsPalabras = odXML.DataSet;
            }

        }
        private void CrearXML()
        {

        }

        /// <summary>
        /// Applies the translation pass to the form's direct children only; nested controls are
        /// reached through the helper methods. Besides translating captions, the pass empties
        /// TextBoxes, clears ComboBox and ListBox items and unchecks CheckBoxes, so it resets
        /// entered data as well. A control that matches no branch, and everything inside it, is
        /// left as it is.
        /// </summary>
        public void Traducir(Form form)
        {
            // Set so that only the first BarDockControl met in this loop hands its Manager on; any
            // later BarDockControl on the same form is skipped.
            bool toolbar = true;
            // The first matching branch wins, so a control whose type derives from several tested
            // types is handled only by the earliest test in this chain. Reordering the branches
            // can change which handler runs.
            foreach (Control control in form.Controls)
            {
                if (control is TextBox)
                    ((TextBox)control).Text = "";
                else if (control is GroupBox)
                    GroupBox((GroupBox)control);
                else if (control is LabelControl)
                    ((LabelControl)control).Text = traduccion(((LabelControl)control).Text);
                else if (control is Label)
                    ((Label)control).Text = traduccion(((Label)control).Text);

                else if (control is System.Windows.Forms.ComboBox)
                    ((System.Windows.Forms.ComboBox)control).Items.Clear();
                else if (control is System.Windows.Forms.ListBox)
                    ((System.Windows.Forms.ListBox)control).Items.Clear();
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraGrid.GridControl)
                    Grid((DevExpress.XtraGrid.GridControl)control);
                else if (control is CheckBox)
                    ((CheckBox)control).Checked = false;
                else if (control is CheckEdit)
                    ((CheckEdit)control).Text = this.traduccion(((CheckEdit)control).Text);
                else if (control is Panel)
                    Panel((Panel)control);
                else if (control is DevExpress.XtraBars.Docking.AutoHideContainer)
                    HideContainer((DevExpress.XtraBars.Docking.AutoHideContainer)control);
                else if (control is DevExpress.XtraTab.XtraTabControl)
                    XtraTab((DevExpress.XtraTab.XtraTabControl)control);
                else if (control is NavBarControl)
                    NavBar((NavBarControl)control);
                else if (control is DevExpress.XtraBars.Docking.DockPanel)
                {
                    // A DockPanel's own caption is translated here, before its children are
                    // walked, because dockingPanel only looks at the children.
                    control.Text = this.traduccion(control.Text);
                    dockingPanel((DevExpress.XtraBars.Docking.DockPanel)control);
                }
                else if (control is DevExpress.XtraBars.Docking.ControlContainer)
                    controlContainer((DevExpress.XtraBars.Docking.ControlContainer)control);
                else if (control is DevExpress.XtraEditors.SplitContainerControl)
                    splitContainer((DevExpress.XtraEditors.SplitContainerControl)control);
                else if (control is DevExpress.XtraVerticalGrid.VGridControl)
                    VGridControl((DevExpress.XtraVerticalGrid.VGridControl)control);
                else if (control is DevExpress.XtraPivotGrid.PivotGridControl)
                    XtraPivotGrid((DevExpress.XtraPivotGrid.PivotGridControl)control);
                else if (control is DevExpress.XtraTreeList.TreeList)
                    TreeList((DevExpress.XtraTreeList.TreeList)control);
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraLayout.LayoutControl)
                    LayoutControl(((DevExpress.XtraLayout.LayoutControl)control).Root);
                else if (control is RallaTor.Controls.LLAdvancedList)
                    this.Traducir(((RallaTor.Controls.LLAdvancedList)control));
                else if (control is DevExpress.XtraEditors.RadioGroup)
                    RadioGroup((DevExpress.XtraEditors.RadioGroup)control);
                else if (control is DevExpress.XtraBars.BarDockControl)
                    if (toolbar)
                    {
                        // Passes the bar manager to another Traducir overload of this partial
                        // class, which takes the manager type, then clears the flag so the call
                        // happens at most once per form.
                        Traducir(((DevExpress.XtraBars.BarDockControl)control).Manager);
                        toolbar = false;
                    }



            }
        }



        /// <summary>
        /// Same dispatch as the Form overload, applied to a UserControl's direct children,
        /// including the single hand-off of the first BarDockControl's Manager. The branch order
        /// differs from the Form overload, which only matters for types that match more than one
        /// branch.
        /// </summary>
        public void Traducir(UserControl form)
        {
            // Local to this call, so every UserControl translated gets its own single
            // BarDockControl hand-off.
            bool toolbar = true;
            foreach (Control control in form.Controls)
            {
                if (control is TextBox)
                    ((TextBox)control).Text = "";
                else if (control is GroupBox)
                    GroupBox((GroupBox)control);
                else if (control is LabelControl)
                    ((LabelControl)control).Text = traduccion(((LabelControl)control).Text);
                else if (control is Label)
                    ((Label)control).Text = traduccion(((Label)control).Text);
                else if (control is System.Windows.Forms.ComboBox)
                    ((System.Windows.Forms.ComboBox)control).Items.Clear();
                else if (control is System.Windows.Forms.ListBox)
                    ((System.Windows.Forms.ListBox)control).Items.Clear();
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is CheckEdit)
                    ((CheckEdit)control).Text = this.traduccion(((CheckEdit)control).Text);
                else if (control is DevExpress.XtraGrid.GridControl)
                    Grid((DevExpress.XtraGrid.GridControl)control);
                else if (control is CheckBox)
                    ((CheckBox)control).Checked = false;
                else if (control is Panel)
                    Panel((Panel)control);
                else if (control is NavBarControl)
                    NavBar((NavBarControl)control);
                else if (control is DevExpress.XtraBars.Docking.AutoHideContainer)
                    HideContainer((DevExpress.XtraBars.Docking.AutoHideContainer)control);
                else if (control is DevExpress.XtraTab.XtraTabControl)
                    XtraTab((DevExpress.XtraTab.XtraTabControl)control);
                else if (control is DevExpress.XtraTreeList.TreeList)
                    TreeList((DevExpress.XtraTreeList.TreeList)control);
                else if (control is DevExpress.XtraBars.Docking.DockPanel)
                {
                    control.Text = this.traduccion(control.Text);
                    dockingPanel((DevExpress.XtraBars.Docking.DockPanel)control);
                }
                else if (control is DevExpress.XtraBars.Docking.ControlContainer)
                    controlContainer((DevExpress.XtraBars.Docking.ControlContainer)control);
                else if (control is DevExpress.XtraEditors.SplitContainerControl)
                    splitContainer((DevExpress.XtraEditors.SplitContainerControl)control);
                else if (control is DevExpress.XtraVerticalGrid.VGridControl)
                    VGridControl((DevExpress.XtraVerticalGrid.VGridControl)control);
                else if (control is DevExpress.XtraPivotGrid.PivotGridControl)
                    XtraPivotGrid((DevExpress.XtraPivotGrid.PivotGridControl)control);
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraLayout.LayoutControl)
                    LayoutControl(((DevExpress.XtraLayout.LayoutControl)control).Root);
                else if (control is DevExpress.XtraEditors.RadioGroup)
                    RadioGroup((DevExpress.XtraEditors.RadioGroup)control);
                else if (control is RallaTor.Controls.LLAdvancedList)
                    this.Traducir(((RallaTor.Controls.LLAdvancedList)control));
                else if (control is DevExpress.XtraBars.BarDockControl)
                    if (toolbar)
                    {
                        Traducir(((DevExpress.XtraBars.BarDockControl)control).Manager);
                        toolbar = false;
                    }

            }
        }


        /// <summary>
        /// Recursive walk of a GroupBox's children that uses the same per-type actions as the
        /// top-level overloads. Nested GroupBoxes call back into this method, and other containers
        /// go to their own helpers.
        /// </summary>
        void GroupBox(GroupBox grupo)
        {
            // Iterates the live Controls collection while only changing properties, never adding
            // or removing children, so the enumeration stays valid.
            foreach (Control control in grupo.Controls)
            {
                if (control is TextBox)
                    ((TextBox)control).Text = "";
                else if (control is LabelControl)
                    ((LabelControl)control).Text = traduccion(((LabelControl)control).Text);
                else if (control is Label)
                    ((Label)control).Text = traduccion(((Label)control).Text);
                else if (control is GroupBox)
                    GroupBox((GroupBox)control);
                else if (control is System.Windows.Forms.ComboBox)
                    ((System.Windows.Forms.ComboBox)control).Items.Clear();
                else if (control is System.Windows.Forms.ListBox)
                    ((System.Windows.Forms.ListBox)control).Items.Clear();
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraGrid.GridControl)
                    Grid((DevExpress.XtraGrid.GridControl)control);
                else if (control is CheckBox)
                    ((CheckBox)control).Checked = false;
                else if (control is CheckEdit)
                    ((CheckEdit)control).Text = this.traduccion(((CheckEdit)control).Text);
                else if (control is Panel)
                    Panel((Panel)control);
                else if (control is NavBarControl)
                    NavBar((NavBarControl)control);
                else if (control is DevExpress.XtraBars.Docking.AutoHideContainer)
                    HideContainer((DevExpress.XtraBars.Docking.AutoHideContainer)control);
                else if (control is DevExpress.XtraTab.XtraTabControl)
                    XtraTab((DevExpress.XtraTab.XtraTabControl)control);
                else if (control is DevExpress.XtraBars.Docking.DockPanel)
                {
                    control.Text = this.traduccion(control.Text);
                    dockingPanel((DevExpress.XtraBars.Docking.DockPanel)control);
                }
                else if (control is DevExpress.XtraBars.Docking.ControlContainer)
                    controlContainer((DevExpress.XtraBars.Docking.ControlContainer)control);
                else if (control is DevExpress.XtraEditors.SplitContainerControl)
                    splitContainer((DevExpress.XtraEditors.SplitContainerControl)control);
                else if (control is DevExpress.XtraVerticalGrid.VGridControl)
                    VGridControl((DevExpress.XtraVerticalGrid.VGridControl)control);
                else if (control is DevExpress.XtraPivotGrid.PivotGridControl)
                    XtraPivotGrid((DevExpress.XtraPivotGrid.PivotGridControl)control);
                else if (control is DevExpress.XtraTreeList.TreeList)
                    TreeList((DevExpress.XtraTreeList.TreeList)control);
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraBars.BarDockControl)
                    ((DevExpress.XtraBars.BarDockControl)control).Text = "Ingles";
                else if (control is DevExpress.XtraLayout.LayoutControl)
                    LayoutControl(((DevExpress.XtraLayout.LayoutControl)control).Root);
                else if (control is DevExpress.XtraEditors.RadioGroup)
                    RadioGroup((DevExpress.XtraEditors.RadioGroup)control);
                else if (control is RallaTor.Controls.LLAdvancedList)
                    this.Traducir(((RallaTor.Controls.LLAdvancedList)control));
            }
        }
        /// <summary>
        /// Walks the controls inside a DevExpress auto-hide container with the same per-type rules.
        /// A nested AutoHideContainer recurses into this same method.
        /// </summary>
        void HideContainer(DevExpress.XtraBars.Docking.AutoHideContainer contenedor)
        {
            foreach (Control control in contenedor.Controls)
            {
                if (control is TextBox)
                    ((TextBox)control).Text = "";
                else if (control is LabelControl)
                    ((LabelControl)control).Text = traduccion(((LabelControl)control).Text);
                else if (control is GroupBox)
                    GroupBox((GroupBox)control);
                else if (control is Label)
                    ((Label)control).Text = traduccion(((Label)control).Text);
                else if (control is System.Windows.Forms.ComboBox)
                    ((System.Windows.Forms.ComboBox)control).Items.Clear();
                else if (control is System.Windows.Forms.ListBox)
                    ((System.Windows.Forms.ListBox)control).Items.Clear();
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraGrid.GridControl)
                    Grid((DevExpress.XtraGrid.GridControl)control);
                else if (control is CheckBox)
                    ((CheckBox)control).Checked = false;
                else if (control is Panel)
                    Panel((Panel)control);
                else if (control is NavBarControl)
                    NavBar((NavBarControl)control);
                else if (control is CheckEdit)
                    ((CheckEdit)control).Text = this.traduccion(((CheckEdit)control).Text);
                else if (control is DevExpress.XtraBars.Docking.AutoHideContainer)
                    HideContainer((DevExpress.XtraBars.Docking.AutoHideContainer)control);
                else if (control is DevExpress.XtraTab.XtraTabControl)
                    XtraTab((DevExpress.XtraTab.XtraTabControl)control);
                else if (control is DevExpress.XtraTreeList.TreeList)
                    TreeList((DevExpress.XtraTreeList.TreeList)control);
                else if (control is DevExpress.XtraBars.Docking.DockPanel)
                {
                    control.Text = this.traduccion(control.Text);
                    dockingPanel((DevExpress.XtraBars.Docking.DockPanel)control);
                }
                else if (control is DevExpress.XtraEditors.SplitContainerControl)
                    splitContainer((DevExpress.XtraEditors.SplitContainerControl)control);
                else if (control is DevExpress.XtraVerticalGrid.VGridControl)
                    VGridControl((DevExpress.XtraVerticalGrid.VGridControl)control);
                else if (control is DevExpress.XtraPivotGrid.PivotGridControl)
                    XtraPivotGrid((DevExpress.XtraPivotGrid.PivotGridControl)control);
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraBars.Docking.ControlContainer)
                    controlContainer((DevExpress.XtraBars.Docking.ControlContainer)control);
                else if (control is DevExpress.XtraLayout.LayoutControl)
                    LayoutControl(((DevExpress.XtraLayout.LayoutControl)control).Root);
                else if (control is DevExpress.XtraEditors.RadioGroup)
                    RadioGroup((DevExpress.XtraEditors.RadioGroup)control);
                else if (control is RallaTor.Controls.LLAdvancedList)
                    this.Traducir(((RallaTor.Controls.LLAdvancedList)control));
            }
        }

        /// <summary>
        /// Translates tab page captions, then runs the usual per-type chain on each page.
        /// </summary>
        void XtraTab(DevExpress.XtraTab.XtraTabControl xtraTab)
        {
            // Each child is cast to XtraTabPage before any type test, so this method expects only
            // tab pages directly under the tab control; any other child type would raise
            // InvalidCastException here.
            foreach (Control control in xtraTab.Controls)
            {
                ((DevExpress.XtraTab.XtraTabPage)control).Text = this.traduccion(((DevExpress.XtraTab.XtraTabPage)control).Text);
                // The type chain is applied to the page itself, not to the controls inside it, so
                // a page's content is reached only if the page's type matches one of these
                // branches.
                if (control is TextBox)
                    ((TextBox)control).Text = "";
                else if (control is GroupBox)
                    GroupBox((GroupBox)control);
                else if (control is LabelControl)
                    ((LabelControl)control).Text = traduccion(((LabelControl)control).Text);
                else if (control is Label)
                    ((Label)control).Text = traduccion(((Label)control).Text);
                else if (control is System.Windows.Forms.ComboBox)
                    ((System.Windows.Forms.ComboBox)control).Items.Clear();
                else if (control is System.Windows.Forms.ListBox)
                    ((System.Windows.Forms.ListBox)control).Items.Clear();
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraGrid.GridControl)
                    Grid((DevExpress.XtraGrid.GridControl)control);
                else if (control is CheckBox)
                    ((CheckBox)control).Checked = false;
                else if (control is Panel)
                    Panel((Panel)control);
                else if (control is NavBarControl)
                    NavBar((NavBarControl)control);
                else if (control is DevExpress.XtraBars.Docking.AutoHideContainer)
                    HideContainer((DevExpress.XtraBars.Docking.AutoHideContainer)control);
                else if (control is DevExpress.XtraTab.XtraTabControl)
                    XtraTab((DevExpress.XtraTab.XtraTabControl)control);
                else if (control is DevExpress.XtraTreeList.TreeList)
                    TreeList((DevExpress.XtraTreeList.TreeList)control);
                else if (control is CheckEdit)
                    ((CheckEdit)control).Text = this.traduccion(((CheckEdit)control).Text);
                else if (control is DevExpress.XtraBars.Docking.DockPanel)
                {
                    control.Text = this.traduccion(control.Text);
                    dockingPanel((DevExpress.XtraBars.Docking.DockPanel)control);
                }
                else if (control is DevExpress.XtraEditors.SplitContainerControl)
                    splitContainer((DevExpress.XtraEditors.SplitContainerControl)control);
                else if (control is DevExpress.XtraVerticalGrid.VGridControl)
                    VGridControl((DevExpress.XtraVerticalGrid.VGridControl)control);
                else if (control is DevExpress.XtraPivotGrid.PivotGridControl)
                    XtraPivotGrid((DevExpress.XtraPivotGrid.PivotGridControl)control);
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraBars.Docking.ControlContainer)
                    controlContainer((DevExpress.XtraBars.Docking.ControlContainer)control);
                else if (control is DevExpress.XtraLayout.LayoutControl)
                    LayoutControl(((DevExpress.XtraLayout.LayoutControl)control).Root);
                else if (control is DevExpress.XtraEditors.RadioGroup)
                    RadioGroup((DevExpress.XtraEditors.RadioGroup)control);
                else if (control is RallaTor.Controls.LLAdvancedList)
                    this.Traducir(((RallaTor.Controls.LLAdvancedList)control));
            }
        }

        /// <summary>
        /// Split containers are dispatched here, but no control inside them is visited, so nothing
        /// in either split panel is translated or cleared.
        /// </summary>
        void splitContainer(DevExpress.XtraEditors.SplitContainerControl contenedor)
        {
        }

        /// <summary>
        /// Walks the children of a DevExpress DockPanel. The panel's own caption has already been
        /// translated by whoever called this method. Nested DockPanels get their caption translated
        /// and then recurse here.
        /// </summary>
        void dockingPanel(DevExpress.XtraBars.Docking.DockPanel panel)
        {
            foreach (Control control in panel.Controls)
            {
                if (control is TextBox)
                    ((TextBox)control).Text = "";
                else if (control is GroupBox)
                    GroupBox((GroupBox)control);
                else if (control is LabelControl)
                    ((LabelControl)control).Text = traduccion(((LabelControl)control).Text);
                else if (control is Label)
                    ((Label)control).Text = traduccion(((Label)control).Text);
                else if (control is System.Windows.Forms.ComboBox)
                    ((System.Windows.Forms.ComboBox)control).Items.Clear();
                else if (control is System.Windows.Forms.ListBox)
                    ((System.Windows.Forms.ListBox)control).Items.Clear();
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraGrid.GridControl)
                    Grid((DevExpress.XtraGrid.GridControl)control);
                else if (control is CheckBox)
                    ((CheckBox)control).Checked = false;
                else if (control is Panel)
                    Panel((Panel)control);
                else if (control is RallaTor.Controls.LLAdvancedList)
                    this.Traducir(((RallaTor.Controls.LLAdvancedList)control));
                else if (control is NavBarControl)
                    NavBar((NavBarControl)control);
                else if (control is DevExpress.XtraBars.Docking.AutoHideContainer)
                    HideContainer((DevExpress.XtraBars.Docking.AutoHideContainer)control);
                else if (control is DevExpress.XtraTab.XtraTabControl)
                    XtraTab((DevExpress.XtraTab.XtraTabControl)control);
                else if (control is DevExpress.XtraTreeList.TreeList)
                    TreeList((DevExpress.XtraTreeList.TreeList)control);
                else if (control is CheckEdit)
                    ((CheckEdit)control).Text = this.traduccion(((CheckEdit)control).Text);
                else if (control is DevExpress.XtraBars.Docking.DockPanel)
                {
                    control.Text = this.traduccion(control.Text);
                    dockingPanel((DevExpress.XtraBars.Docking.DockPanel)control);
                }
                else if (control is DevExpress.XtraEditors.SplitContainerControl)
                    splitContainer((DevExpress.XtraEditors.SplitContainerControl)control);
                else if (control is DevExpress.XtraVerticalGrid.VGridControl)
                    VGridControl((DevExpress.XtraVerticalGrid.VGridControl)control);
                else if (control is DevExpress.XtraPivotGrid.PivotGridControl)
                    XtraPivotGrid((DevExpress.XtraPivotGrid.PivotGridControl)control);
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraBars.Docking.ControlContainer)
                    controlContainer((DevExpress.XtraBars.Docking.ControlContainer)control);
                else if (control is DevExpress.XtraLayout.LayoutControl)
                    LayoutControl(((DevExpress.XtraLayout.LayoutControl)control).Root);
                else if (control is DevExpress.XtraEditors.RadioGroup)
                    RadioGroup((DevExpress.XtraEditors.RadioGroup)control);
            }
        }
        /// <summary>
        /// Walks a WinForms Panel's children with the shared per-type rules; nested Panels recurse
        /// into this method.
        /// </summary>
        void Panel(Panel panel)
        {
            foreach (Control control in panel.Controls)
            {
                if (control is TextBox)
                    ((TextBox)control).Text = "";
                else if (control is GroupBox)
                    GroupBox((GroupBox)control);
                else if (control is LabelControl)
                    ((LabelControl)control).Text = traduccion(((LabelControl)control).Text);
                else if (control is Label)
                    ((Label)control).Text = traduccion(((Label)control).Text);
                else if (control is System.Windows.Forms.ComboBox)
                    ((System.Windows.Forms.ComboBox)control).Items.Clear();
                else if (control is System.Windows.Forms.ListBox)
                    ((System.Windows.Forms.ListBox)control).Items.Clear();
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraGrid.GridControl)
                    Grid((DevExpress.XtraGrid.GridControl)control);
                else if (control is CheckBox)
                    ((CheckBox)control).Checked = false;
                else if (control is Panel)
                    Panel((Panel)control);
                else if (control is NavBarControl)
                    NavBar((NavBarControl)control);
                else if (control is DevExpress.XtraBars.Docking.AutoHideContainer)
                    HideContainer((DevExpress.XtraBars.Docking.AutoHideContainer)control);
                else if (control is DevExpress.XtraTab.XtraTabControl)
                    XtraTab((DevExpress.XtraTab.XtraTabControl)control);
                else if (control is DevExpress.XtraTreeList.TreeList)
                    TreeList((DevExpress.XtraTreeList.TreeList)control);
                else if (control is CheckEdit)
                    ((CheckEdit)control).Text = this.traduccion(((CheckEdit)control).Text);
                else if (control is DevExpress.XtraBars.Docking.DockPanel)
                {
                    control.Text = this.traduccion(control.Text);
                    dockingPanel((DevExpress.XtraBars.Docking.DockPanel)control);
                }
                else if (control is DevExpress.XtraEditors.SplitContainerControl)
                    splitContainer((DevExpress.XtraEditors.SplitContainerControl)control);
                else if (control is DevExpress.XtraVerticalGrid.VGridControl)
                    VGridControl((DevExpress.XtraVerticalGrid.VGridControl)control);
                else if (control is DevExpress.XtraPivotGrid.PivotGridControl)
                    XtraPivotGrid((DevExpress.XtraPivotGrid.PivotGridControl)control);
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraBars.Docking.ControlContainer)
                    controlContainer((DevExpress.XtraBars.Docking.ControlContainer)control);
                else if (control is RallaTor.Controls.LLAdvancedList)
                    this.Traducir(((RallaTor.Controls.LLAdvancedList)control));
                else if (control is DevExpress.XtraEditors.RadioGroup)
                    RadioGroup((DevExpress.XtraEditors.RadioGroup)control);
                else if (control is DevExpress.XtraLayout.LayoutControl)
                    LayoutControl(((DevExpress.XtraLayout.LayoutControl)control).Root);
            }
        }

        /// <summary>
        /// Walks the controls hosted in a dock panel's ControlContainer with the same per-type
        /// rules. Nested ControlContainers recurse into this method.
        /// </summary>
        void controlContainer(DevExpress.XtraBars.Docking.ControlContainer contenedor)
        {
            foreach (Control control in contenedor.Controls)
            {
                if (control is TextBox)
                    ((TextBox)control).Text = "";
                else if (control is GroupBox)
                    GroupBox((GroupBox)control);
                else if (control is LabelControl)
                    ((LabelControl)control).Text = traduccion(((LabelControl)control).Text);
                else if (control is Label)
                    ((Label)control).Text = traduccion(((Label)control).Text);
                else if (control is System.Windows.Forms.ComboBox)
                    ((System.Windows.Forms.ComboBox)control).Items.Clear();
                else if (control is System.Windows.Forms.ListBox)
                    ((System.Windows.Forms.ListBox)control).Items.Clear();
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraGrid.GridControl)
                    Grid((DevExpress.XtraGrid.GridControl)control);
                else if (control is CheckBox)
                    ((CheckBox)control).Checked = false;
                else if (control is Panel)
                    Panel((Panel)control);
                else if (control is NavBarControl)
                    NavBar((NavBarControl)control);
                else if (control is DevExpress.XtraBars.Docking.AutoHideContainer)
                    HideContainer((DevExpress.XtraBars.Docking.AutoHideContainer)control);
                else if (control is DevExpress.XtraTab.XtraTabControl)
                    XtraTab((DevExpress.XtraTab.XtraTabControl)control);
                else if (control is DevExpress.XtraTreeList.TreeList)
                    TreeList((DevExpress.XtraTreeList.TreeList)control);
                else if (control is CheckEdit)
                    ((CheckEdit)control).Text = this.traduccion(((CheckEdit)control).Text);
                else if (control is DevExpress.XtraBars.Docking.DockPanel)
                {
                    control.Text = this.traduccion(control.Text);
                    dockingPanel((DevExpress.XtraBars.Docking.DockPanel)control);
                }
                else if (control is DevExpress.XtraEditors.SplitContainerControl)
                    splitContainer((DevExpress.XtraEditors.SplitContainerControl)control);
                else if (control is DevExpress.XtraVerticalGrid.VGridControl)
                    VGridControl((DevExpress.XtraVerticalGrid.VGridControl)control);
                else if (control is DevExpress.XtraPivotGrid.PivotGridControl)
                    XtraPivotGrid((DevExpress.XtraPivotGrid.PivotGridControl)control);
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraBars.Docking.ControlContainer)
                    controlContainer((DevExpress.XtraBars.Docking.ControlContainer)control);
                else if (control is DevExpress.XtraEditors.RadioGroup)
                    RadioGroup((DevExpress.XtraEditors.RadioGroup)control);
                else if (control is RallaTor.Controls.LLAdvancedList)
                    this.Traducir(((RallaTor.Controls.LLAdvancedList)control));
                else if (control is DevExpress.XtraLayout.LayoutControl)
                    LayoutControl(((DevExpress.XtraLayout.LayoutControl)control).Root);
            }
        }
        /// <summary>
        /// Walks the controls hosted in a NavBar group whose style is ControlContainer; NavBar
        /// calls it only for such groups.
        /// </summary>
        void NavBarGroupControlContainer(NavBarGroupControlContainer contenedor)
        {
            foreach (Control control in contenedor.Controls)
            {
                if (control is TextBox)
                    ((TextBox)control).Text = "";
                else if (control is GroupBox)
                    GroupBox((GroupBox)control);
                else if (control is LabelControl)
                    ((LabelControl)control).Text = traduccion(((LabelControl)control).Text);
                else if (control is Label)
                    ((Label)control).Text = traduccion(((Label)control).Text);
                else if (control is System.Windows.Forms.ComboBox)
                    ((System.Windows.Forms.ComboBox)control).Items.Clear();
                else if (control is System.Windows.Forms.ListBox)
                    ((System.Windows.Forms.ListBox)control).Items.Clear();
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraGrid.GridControl)
                    Grid((DevExpress.XtraGrid.GridControl)control);
                else if (control is CheckBox)
                    ((CheckBox)control).Checked = false;
                else if (control is Panel)
                    Panel((Panel)control);
                else if (control is NavBarControl)
                    NavBar((NavBarControl)control);
                else if (control is DevExpress.XtraBars.Docking.AutoHideContainer)
                    HideContainer((DevExpress.XtraBars.Docking.AutoHideContainer)control);
                else if (control is DevExpress.XtraTab.XtraTabControl)
                    XtraTab((DevExpress.XtraTab.XtraTabControl)control);
                else if (control is DevExpress.XtraTreeList.TreeList)
                    TreeList((DevExpress.XtraTreeList.TreeList)control);
                else if (control is CheckEdit)
                    ((CheckEdit)control).Text = this.traduccion(((CheckEdit)control).Text);
                else if (control is DevExpress.XtraBars.Docking.DockPanel)
                {
                    control.Text = this.traduccion(control.Text);
                    dockingPanel((DevExpress.XtraBars.Docking.DockPanel)control);
                }
                else if (control is DevExpress.XtraEditors.SplitContainerControl)
                    splitContainer((DevExpress.XtraEditors.SplitContainerControl)control);
                else if (control is DevExpress.XtraVerticalGrid.VGridControl)
                    VGridControl((DevExpress.XtraVerticalGrid.VGridControl)control);
                else if (control is DevExpress.XtraPivotGrid.PivotGridControl)
                    XtraPivotGrid((DevExpress.XtraPivotGrid.PivotGridControl)control);
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraBars.Docking.ControlContainer)
                    controlContainer((DevExpress.XtraBars.Docking.ControlContainer)control);
                else if (control is DevExpress.XtraEditors.RadioGroup)
                    RadioGroup((DevExpress.XtraEditors.RadioGroup)control);
                else if (control is RallaTor.Controls.LLAdvancedList)
                    this.Traducir(((RallaTor.Controls.LLAdvancedList)control));
                else if (control is DevExpress.XtraLayout.LayoutControl)
                    LayoutControl(((DevExpress.XtraLayout.LayoutControl)control).Root);
            }
        }


        /// <summary>
        /// Public entry point for the custom list control. It is also used recursively whenever an
        /// LLAdvancedList turns up inside any other container, and it applies the same rules as the
        /// Form overload.
        /// </summary>
        public void Traducir(RallaTor.Controls.LLAdvancedList lista)
        {
            // Kept per call, as in the Form overload, so the first BarDockControl inside this list
            // hands off its Manager once.
            bool toolbar = true;
            foreach (Control control in lista.Controls)
            {
                if (control is TextBox)
                    ((TextBox)control).Text = "";
                else if (control is GroupBox)
                    GroupBox((GroupBox)control);
                else if (control is LabelControl)
                    ((LabelControl)control).Text = traduccion(((LabelControl)control).Text);
                else if (control is Label)
                    ((Label)control).Text = traduccion(((Label)control).Text);
                else if (control is System.Windows.Forms.ComboBox)
                    ((System.Windows.Forms.ComboBox)control).Items.Clear();
                else if (control is System.Windows.Forms.ListBox)
                    ((System.Windows.Forms.ListBox)control).Items.Clear();
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is DevExpress.XtraGrid.GridControl)
                    Grid((DevExpress.XtraGrid.GridControl)control);
                else if (control is CheckBox)
                    ((CheckBox)control).Checked = false;
                else if (control is CheckEdit)
                    ((CheckEdit)control).Text = this.traduccion(((CheckEdit)control).Text);
                else if (control is Panel)
                    Panel((Panel)control);
                else if (control is DevExpress.XtraBars.Docking.AutoHideContainer)
                    HideContainer((DevExpress.XtraBars.Docking.AutoHideContainer)control);
                else if (control is DevExpress.XtraTab.XtraTabControl)
                    XtraTab((DevExpress.XtraTab.XtraTabControl)control);
                else if (control is NavBarControl)
                    NavBar((NavBarControl)control);
                else if (control is DevExpress.XtraBars.Docking.DockPanel)
                {
                    control.Text = this.traduccion(control.Text);
                    dockingPanel((DevExpress.XtraBars.Docking.DockPanel)control);
                }
                else if (control is DevExpress.XtraBars.Docking.ControlContainer)
                    controlContainer((DevExpress.XtraBars.Docking.ControlContainer)control);
                else if (control is DevExpress.XtraEditors.SplitContainerControl)
                    splitContainer((DevExpress.XtraEditors.SplitContainerControl)control);
                else if (control is DevExpress.XtraVerticalGrid.VGridControl)
                    VGridControl((DevExpress.XtraVerticalGrid.VGridControl)control);
                else if (control is DevExpress.XtraPivotGrid.PivotGridControl)
                    XtraPivotGrid((DevExpress.XtraPivotGrid.PivotGridControl)control);
                else if (control is DevExpress.XtraTreeList.TreeList)
                    TreeList((DevExpress.XtraTreeList.TreeList)control);
                else if (control is SimpleButton)
                    ((SimpleButton)control).Text = this.traduccion(((SimpleButton)control).Text);
                else if (control is RallaTor.Controls.LLAdvancedList)
                    this.Traducir(((RallaTor.Controls.LLAdvancedList)control));
                else if (control is DevExpress.XtraEditors.RadioGroup)
                    RadioGroup((DevExpress.XtraEditors.RadioGroup)control);
                else if (control is DevExpress.XtraBars.BarDockControl)
                {
                    // Later BarDockControls inside the same list skip the hand-off.
                    if (toolbar)
                    {
                        Traducir(((DevExpress.XtraBars.BarDockControl)control).Manager);
                        toolbar = false;
                    }
                }
                else if (control is DevExpress.XtraLayout.LayoutControl)
                    LayoutControl(((DevExpress.XtraLayout.LayoutControl)control).Root);

            }
        }

        /// <summary>
        /// Translates every group caption and every item caption of the NavBar. Group content is
        /// walked only for groups whose GroupStyle is ControlContainer; groups of other styles show
        /// items, and those are covered by the second loop.
        /// </summary>
        public void NavBar(NavBarControl navBar)
        {
            foreach (NavBarGroup grupo in navBar.Groups)
            {
                grupo.Caption = traduccion(grupo.Caption);
                // For other group styles, ControlContainer is not used, so it is never passed on.
                if (grupo.GroupStyle == DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer)
                    NavBarGroupControlContainer(grupo.ControlContainer);
            }
            // Items are iterated from navBar.Items rather than per group, so each item is
            // translated once even if it appears in several groups through links.
            foreach (NavBarItem item in navBar.Items)
            {
                item.Caption = traduccion(item.Caption);
            }
        }

        /// <summary>
        /// Column captions are always translated. Node text is translated only for an unbound tree
        /// that has nodes.
        /// </summary>
        void TreeList(DevExpress.XtraTreeList.TreeList tree)
        {
            foreach (TreeListColumn columna in tree.Columns)
            {
                columna.Caption = traduccion(columna.Caption);
            }
            // A tree with a DataSource gets its node values from the data, so overwriting them
            // here would push translated text into the bound source; only unbound trees are
            // changed.
            if (tree.Nodes.Count > 0 && tree.DataSource == null)
                Nodes(tree.Nodes);
        }
        /// <summary>
        /// Depth-first walk over a node collection.
        /// </summary>
        void Nodes(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode nodo in nodes)
            {
                // Only column 0 is touched, and only when its stored value is a string. The value
                // is replaced with the translation of its display text, so a node whose first
                // column holds a number or date keeps it, and later columns are never changed.
                if (nodo.GetValue(0) is string)
                    nodo.SetValue(0, traduccion(nodo.GetDisplayText(0)));
                // Recursion depth equals the tree depth.
                if (nodo.HasChildren)
                    Nodes(nodo.Nodes);
            }
        }

        /// <summary>
        /// Pivot grids are dispatched here, but nothing in them is changed.
        /// </summary>
        void XtraPivotGrid(DevExpress.XtraPivotGrid.PivotGridControl pivot)
        {
        }

        /// <summary>
        /// Assumes the grid's MainView is a GridView; the cast throws for any other view type. The
        /// group panel prompt is translated first, then the columns.
        /// </summary>
        void Grid(DevExpress.XtraGrid.GridControl grid)
        {
            ((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView).GroupPanelText = traduccion(((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView).GroupPanelText);
            // The columns come from the view in LevelTree.LevelTemplate, cast to GridView, and not
            // from MainView. Only that view's column captions are translated.
            foreach (DevExpress.XtraGrid.Columns.GridColumn columna in ((DevExpress.XtraGrid.Views.Grid.GridView)((DevExpress.XtraGrid.GridLevelNode)grid.LevelTree).LevelTemplate).Columns)
            {
                columna.Caption = traduccion(columna.Caption);
            }

        }

        /// <summary>
        /// Translates the caption of every radio option. Item values are left untouched, so code
        /// that reads EditValue keeps working in any language.
        /// </summary>
        void RadioGroup(DevExpress.XtraEditors.RadioGroup radio)
        {

            foreach (DevExpress.XtraEditors.Controls.RadioGroupItem item in radio.Properties.Items)
            {
                item.Description = traduccion(item.Description);
            }
        }

        /// <summary>
        /// Returns a translation from the cached DataSet, or the input unchanged. On a cache miss
        /// it also makes sure the phrase, and an empty translation slot for this language, exist in
        /// the database, so they can be filled in and exported later. Lookups are exact,
        /// case-sensitive string comparisons on the whole phrase.
        /// </summary>
        public string traduccion(string palabra)
        {
            // Letters that have their own dictionary tables, matching the table names exportarXML
            // produces; Ñ is included, so it gets its own table.
            string letras = "ABCDEFGHIJKLMNÑOPQRSTUVWXYZ";
            try
            {
                // An empty caption skips both the lookup and the database, and "" is returned
                // straight away.
                if (palabra != "")
                {
                    // Guarantees the DataSet has at least one table. The letter tables still have
                    // to come from the XML file for a lookup to succeed.
                    if (this.dsPalabras.Tables.Count == 0)
                        dsPalabras.Tables.Add("Palabras");
                    // A missing table makes the Tables indexer return null, and the dereference
                    // then throws. This catch swallows that, so a missing table counts as "not
                    // found" and control goes on to the database step.
                    try
                    {
                        if (letras.IndexOf(palabra[0].ToString().ToUpper()) == -1)
                        {
                            // Linear scan; the first row whose Frase equals palabra exactly
                            // supplies the result.
                            for (int j = 0; j < dsPalabras.Tables["Especial"].Rows.Count; j++)
                            {
                                if (dsPalabras.Tables["Especial"].Rows[j]["Frase"].ToString() == palabra)
                                    return dsPalabras.Tables["Especial"].Rows[j]["Traduccion"].ToString();

                            }
                        }
                        else
                        {

                            int i = 0;
                            // The table name is recomputed on each iteration from the same first
                            // character, so the same table is scanned from row 0 to the end; the
                            // first exact Frase match wins.
                            while (i < dsPalabras.Tables[palabra[0].ToString().ToUpper()].Rows.Count)
                            {
                                if (dsPalabras.Tables[palabra[0].ToString().ToUpper()].Rows[i]["Frase"].ToString() == palabra)
                                    return dsPalabras.Tables[palabra[0].ToString().ToUpper()].Rows[i]["Traduccion"].ToString();
                                i++;
                            }
                        }
                    }
                    catch
                    {
                    }

                    // Reached on every cache miss, including when the phrase exists in the
                    // database but the cached file has no row for it. Each miss costs several
                    // database round trips, and repeated calls with the same phrase repeat them,
                    // because nothing here adds the phrase to dsPalabras.
                    RallaTor.Utils.QueryParams qprm = new RallaTor.Utils.QueryParams();
                    qprm.Clear();
                    qprm.AddReplaceParam("frase", palabra);
                    // The count query's result is compared as text; anything other than "0" is
                    // taken to mean the phrase already exists. If the call returns null, ToString
                    // throws and the outer catch returns palabra.
                    if (CApp.bll.GetSingleValue("ExistePalabra", qprm, "Idioma").ToString() == "0")
                    {
                        // A new phrase gets its id from the database sequence, and the same id is
                        // then used for both the phrase row and its translation row.
                        string codigoFrase = CApp.GetSecuence("sfa_s_diccionario").ToString();
                        qprm.Clear();
                        qprm.AddReplaceParam("id", codigoFrase);
                        qprm.AddReplaceParam("frase", palabra);
                        CApp.bll.ExecuteSql("InsertIdioma", qprm, "Idioma");

                        qprm.Clear();
                        qprm.AddReplaceParam("idioma", this.idioma);
                        // The language name is resolved to its database code, which the
                        // translation rows are keyed on.
                        string codigoIdioma = CApp.bll.GetSingleValue("CodigoIdioma", qprm, "Idioma").ToString();

                        qprm.Clear();
                        qprm.AddReplaceParam("id", codigoFrase);
                        qprm.AddReplaceParam("idioma", codigoIdioma);
                        CApp.bll.ExecuteSql("InsertIdiomaTraduccion", qprm, "Idioma");
                    }
                    else
                    {
                        // Known phrase: its id and the language code are looked up, and a
                        // translation row is added only when none exists for that pair, so
                        // repeated misses do not create duplicates.
                        qprm.Clear();
                        qprm.AddReplaceParam("frase", palabra);
                        string codigoFrase = CApp.bll.GetSingleValue("CodigoFrase", qprm, "Idioma").ToString();

                        qprm.Clear();
                        qprm.AddReplaceParam("idioma", this.idioma);
                        string codigoIdioma = CApp.bll.GetSingleValue("CodigoIdioma", qprm, "Idioma").ToString();

                        qprm.Clear();
                        qprm.AddReplaceParam("id", codigoFrase);
                        qprm.AddReplaceParam("idioma", codigoIdioma);
                        // Same text comparison with "0" as for ExistePalabra.
                        if (CApp.bll.GetSingleValue("ExisteTraduccion", qprm, "Idioma").ToString() == "0")
                        {
                            qprm.Clear();
                            qprm.AddReplaceParam("id", codigoFrase);
                            qprm.AddReplaceParam("idioma", codigoIdioma);
                            CApp.bll.ExecuteSql("InsertIdiomaTraduccion", qprm, "Idioma");
                        }
                    }
                }

                // The phrase comes back untranslated after registration. Since dsPalabras is
                // filled only by the constructor, it stays untranslated for the life of this
                // instance even after a translation is added in the database.
                return palabra;
            }
            catch (Exception e)
            {
                // Any failure in the database step, or a null palabra, ends here, and the caller
                // always gets palabra back.
                return palabra;
            }
        }

        /// <summary>
        /// Builds a DataSet from the translation view for one language code: 27 tables named after
        /// the letters of letras, then a final "Especial" table. Each table has the frase and
        /// traduccion columns and only rows with a non-null translation. On any error it shows a
        /// message and returns whatever tables were filled so far.
        /// </summary>
        public DataSet exportarXML(string codigoIdioma)
        {
            // 27 characters (A–Z plus Ñ). Each index is both the query's letter and the position
            // of the table that its Fill creates.
            string letras = "ABCDEFGHIJKLMNÑOPQRSTUVWXYZ";
            DataSet ods = new DataSet();
            int i = 0;
            try
            {
                // After this loop, i is 27, and the final query uses that value to find its table.
                for (i = 0; i < letras.Length; i++)
                {
                    // Matches both cases of the initial, e.g. 'g%' or 'G%' for index 6. Only
                    // characters from the constant letras are concatenated into the SQL; the
                    // language code travels as a bind parameter.
                    string query = "select frase,traduccion from sfa_v_traduccion where idioma = :idioma and traduccion is not null and (frase like '" + letras[i].ToString().ToLower() + "%' or frase like '" + letras[i].ToString().ToUpper() + "%')";
                    // A fresh DAL object and adapter are made for each letter; only its cnn
                    // connection, with the application's connection string, is used. Fill opens
                    // and closes that connection itself when it starts out closed.
                    RallaTor.DAL.Oracle.Idioma.Idioma idioma = new RallaTor.DAL.Oracle.Idioma.Idioma();
                    idioma.cnn.ConnectionString = CApp.bll.ConnectionString;
                    OracleDataAdapter oda = new OracleDataAdapter(query, idioma.cnn);
                    // A null code is sent as DBNull, and "idioma = NULL" matches no rows in SQL,
                    // so every table would come back empty.
                    oda.SelectCommand.Parameters.AddWithValue("idioma", (object)codigoIdioma ?? DBNull.Value);
                    // Fill without a table name writes into a table called "Table". Because the
                    // previous one was renamed, each call is expected to add exactly one new table
                    // at index i.
                    oda.Fill(ods);
                    // Renaming frees the name "Table" for the next Fill. Example: the first pass
                    // fills "Table" at index 0 and renames it "A"; the fifteenth pass (i = 14)
                    // renames its table "Ñ".
                    ods.Tables[i].TableName = letras[i].ToString();
                }

                // Rows whose phrase begins with none of the listed letters in either case, such as
                // digits, punctuation or accented initials. These go to the "Especial" table,
                // which traduccion uses for the same kind of phrases.
                string querys = "select frase,traduccion from sfa_v_traduccion where idioma = :idioma and traduccion is not null and not (frase like 'A%' or frase like 'a%' or frase like 'B%' or frase like 'b%' or frase like 'C%' or frase like 'c%'" +
                    "or frase like 'D%' or frase like 'd%' or frase like 'E%' or frase like 'e%' or frase like 'F%' or frase like 'f%' or frase like 'G%' or frase like 'g%' or frase like 'H%' or frase like 'h%' or frase like 'I%' or frase like 'i%' or frase like 'J%' or frase like 'j%'" +
                    "or frase like 'K%' or frase like 'k%' or frase like 'L%' or frase like 'l%' or frase like 'M%' or frase like 'm%' or frase like 'N%' or frase like 'n%' or frase like 'Ñ%' or frase like 'ñ%' or frase like 'O%' or frase like 'o%' or frase like 'P%' or frase like 'p%'" +
                    "or frase like 'Q%' or frase like 'q%' or frase like 'R%' or frase like 'r%' or frase like 'S%' or frase like 's%' or frase like 'T%' or frase like 't%' or frase like 'U%' or frase like 'u%' or frase like 'V%' or frase like 'v%' or frase like 'W%' or frase like 'w%'" +
                    "or frase like 'X%' or frase like 'x%' or frase like 'Y%' or frase like 'y%' or frase like 'Z%' or frase like 'z%')";
                RallaTor.DAL.Oracle.Idioma.Idioma idiomas = new RallaTor.DAL.Oracle.Idioma.Idioma();
                idiomas.cnn.ConnectionString = CApp.bll.ConnectionString;
                OracleDataAdapter odas = new OracleDataAdapter(querys, idiomas.cnn);
                odas.SelectCommand.Parameters.AddWithValue("idioma", (object)codigoIdioma ?? DBNull.Value);
                odas.Fill(ods);
                // i is 27 here, the index of the table that this last Fill created, so it becomes
                // "Especial".
                ods.Tables[i].TableName = "Especial";
                return ods;
            }
            catch
            {
                // The error is reported to the user instead of being rethrown, so callers cannot
                // tell a partial DataSet from a complete one by the return value alone.
                CApp.ShowMessage("Error a la hora de exporta el diccionario", "Error", true);
                return ods;
            }
        }
    }
}
