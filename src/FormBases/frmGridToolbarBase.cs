/*
 * Grid form built on the data-view toolbar form: a GridControl bound to dataViewToolbar, a print
 * preview of that grid, and export of the focused grid view to an Excel file. Init can receive
 * either a master DataRowView, whose primary key becomes a detail filter, or a ready QueryParams.
 * It sets QueryParams before base.Init opens the data. It then formats columns by their data types
 * and rebinds the grid so the loaded rows show with that formatting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraBars;
using DevExpress.XtraExport;
using DevExpress.XtraGrid.Export;

using RallaTor.Utils;
using RallaTor.Model;
using RallaTor.Controls;

namespace RallaTor.GUI.FormBases
{
    /// <summary>
    /// Summary description for frmGridToolbarBase.
    /// </summary>
    public class frmGridToolbarBase : frmDataViewToolbarBase
    {
        private DevExpress.XtraBars.BarButtonItem btnPrint;
        // Objetos para la Impresión 
        protected DevExpress.XtraPrinting.PrintingSystem printSystem;
        /// <summary>
        /// Link that renders dbGrid; printSystem holds it, and PrintDocument sets its header and
        /// footer before building the document.
        /// </summary>
        protected DevExpress.XtraPrinting.PrintableComponentLink printEngine;
        protected System.Windows.Forms.Panel pnGrid;
        /// <summary>
        /// Bound to dataViewToolbar in InitializeComponent, with gridView1 as its main view.
        /// </summary>
        public DevExpress.XtraGrid.GridControl dbGrid;
        protected DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        protected DevExpress.XtraBars.Bar tblPrinting;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        /// <summary>
        /// Save dialog reused by Export, which sets its Excel filter on each use.
        /// </summary>
        private SaveFileDialog sf;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;

        private System.ComponentModel.IContainer components;

        public frmGridToolbarBase()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region Metodos
        /// <summary>
        /// Registers three named styles with center, far and near alignment. It then sets the
        /// alignment of each bound column from the type of the matching DataTable column; columns
        /// whose display format is already Custom are left untouched.
        /// </summary>
        public virtual void FormatGridColumns()
        {
            this.dbGrid.Styles.AddReplace("CenterStyle", new DevExpress.Utils.ViewStyleEx("CenterStyle", "", "", true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this.dbGrid.Styles.AddReplace("RightStyle", new DevExpress.Utils.ViewStyleEx("CenterStyle", "", "", true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this.dbGrid.Styles.AddReplace("LeftStyle", new DevExpress.Utils.ViewStyleEx("CenterStyle", "", "", true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));

            foreach (DevExpress.XtraGrid.Columns.GridColumn c in gridView1.Columns)
            {
                // Only bound columns are looked up by FieldName in dataViewToolbar.Table, so
                // unbound columns keep their own settings.
                if (c.UnboundType == DevExpress.Data.UnboundColumnType.Bound && c.DisplayFormat.FormatType != DevExpress.Utils.FormatType.Custom)
                {
                    if (dataViewToolbar.Table.Columns[c.FieldName].DataType == typeof(DateTime))
                    {
                        c.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    }
                    else if (dataViewToolbar.Table.Columns[c.FieldName].DataType == typeof(decimal))
                    {
                        c.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        c.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                        // For example 1234.5 shows as 1,234.50 and 0 as 0.00, with group and
                        // decimal separators taken from the current culture.
                        c.DisplayFormat.FormatString = "#,###,##0.00";
                    }
                    else if (dataViewToolbar.Table.Columns[c.FieldName].DataType == typeof(long))
                    {
                        c.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    }
                    else
                    {
                        c.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                    }
                }
            }
        }

        public override void Init(object[] pArgs)
        {
            // Starts empty, and it is assigned to QueryParams only in the branches below, so
            // without a usable first argument the inherited QueryParams stays as it was.
            QueryParams myQp=new QueryParams();
            if(pArgs!=null){
            if (pArgs[0] is DataRowView)
            {
                try
                {
                    // Keeps the master row for derived forms; the primary key of its table drives
                    // the filter below.
                    currentRow = pArgs[0] as System.Data.DataRowView;
                    DataRowVersion version = currentRow.Row.HasVersion(DataRowVersion.Original) ? DataRowVersion.Original : DataRowVersion.Default;

                    foreach (DataColumn dc in currentRow.Row.Table.PrimaryKey)
                    {
                        if (dc.DataType == typeof(string))
                        {
                            // String keys are quoted with embedded single quotes doubled, e.g. a'b
                            // becomes 'a''b'; the Original version is used so the filter matches
                            // the stored key even if the row was edited, and a newly added row,
                            // which has none, gives its own key.
                            myQp.AddRecursiveConditionParam(QueryParams.PredefinedTags.DetailRelationTag, "AND", dc.ColumnName, "=", "'" + currentRow.Row[dc.ColumnName, version].ToString().Replace("'", "''") + "'");
                        }
                        else
                        {
                            myQp.AddRecursiveConditionParam(QueryParams.PredefinedTags.DetailRelationTag, "AND", dc.ColumnName, "=", currentRow.Row[dc.ColumnName, version].ToString());
                        }
                    }

                    // Set only after every key column was read; on an error it is logged and
                    // the previous QueryParams is kept.
                    QueryParams = myQp;
                }
                catch (System.Exception e)
                {
                    CApp.EventLog.WriteLog("MESSAGES", e.Message);
                }

                // Runs after QueryParams is set so frmDataViewToolbarBase.Init opens the data with
                // the detail filter.
                base.Init(pArgs);

            }//DataRow
            else if (pArgs[0] is QueryParams)
            {
                myQp = (QueryParams)pArgs[0];
                QueryParams = myQp;
                base.Init(pArgs);
            }
            else
                base.Init(pArgs);
            }
            else
                base.Init(pArgs);

            // Called after base.Init has bound and opened the data, because it reads column types
            // from dataViewToolbar.Table.
            this.FormatGridColumns();
            try
            {
                object aux = dbGrid.DataSource;
                // Clearing and restoring DataSource makes the grid rebuild from the freshly loaded
                // view; any error here is ignored.
                dbGrid.DataSource = null;
                dbGrid.DataSource = aux;
            }
            catch
            {
            }
        }

        #endregion

        private void btnPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.PrintDocument();
        }

        /// <summary>
        /// The header is the form caption in upper case, in bold 12-point Arial. The footer fills
        /// three cells, and only the right-hand one holds the date and time placeholders that
        /// XtraPrinting fills in when printing. Both must be assigned before CreateDocument for the
        /// preview to include them.
        /// </summary>
        protected virtual void PrintDocument()
        {
            //Define el Encabezado y el Pie de la Página
            PageHeaderArea pageHeader = new PageHeaderArea();
            pageHeader.Content.Add(this.Text.ToUpper());
            pageHeader.Font = new Font("Arial", 12, FontStyle.Bold);
            pageHeader.LineAlignment = BrickAlignment.Near;

            PageFooterArea pageFooter = new PageFooterArea();
            pageFooter.LineAlignment = BrickAlignment.Far;
            pageFooter.Content.Add("");
            pageFooter.Content.Add("");
            pageFooter.Content.Add("[Date Printed][Time Printed]");

            //Instancia el PageHeaderFooter 
            PageHeaderFooter pageHeaderFooter = new PageHeaderFooter(pageHeader, pageFooter);
            printEngine.PageHeaderFooter = pageHeaderFooter;

            //Imprimir
            printEngine.CreateDocument();
            printEngine.ShowPreview();

        }

        public virtual void Export()
        {
            // Looks only at DevExpress view fields and exports just the view that is the focused
            // view of a focused grid control, so nothing is exported when no grid has focus.
            foreach (FieldInfo fi in this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (fi.FieldType.FullName.StartsWith("DevExpress") && fi.FieldType.IsSubclassOf(typeof(BaseView)))
                {
                    BaseView bv = (BaseView)fi.GetValue(this);

                    if (bv.GridControl.Focused && bv == bv.GridControl.FocusedView)
                    {
                        sf.Filter = "Archivos de Excel(*.xls)|*.xls";
                        if (sf.ShowDialog() == DialogResult.OK)
                        {
                            // The cast yields null for views that are not grid views, which leads
                            // to the message instead of an export.
                            GridViewExportLink link = bv.CreateExportLink(new ExportXlsProvider(sf.FileName)) as GridViewExportLink;

                            if (link != null)
                            {
                                // Asks for every row, with grouped rows expanded, to be written to
                                // the file.
                                link.ExportAll = true;
                                link.ExpandAll = true;
                                link.ExportTo(true);
                            }
                            else
                            {
                                XtraMessageBox.Show("No es Posible Exportar a Excel en este Tipo de Vista",
                                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                }
            }
        }
        private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Export();
        }
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Código generado por el Diseñador de Windows Forms
        /// <summary>
        /// Wires printEngine to dbGrid through printSystem, binds dbGrid to dataViewToolbar and
        /// connects the print and Excel buttons to their handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGridToolbarBase));
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
            this.tblPrinting = new DevExpress.XtraBars.Bar();
            this.btnPrint = new DevExpress.XtraBars.BarButtonItem();
            this.printSystem = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.printEngine = new DevExpress.XtraPrinting.PrintableComponentLink(this.components);
            this.dbGrid = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnGrid = new System.Windows.Forms.Panel();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.sf = new System.Windows.Forms.SaveFileDialog();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewToolbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.pnGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // tblPrinting
            // 
            this.tblPrinting.BarName = "Printing";
            this.tblPrinting.DockCol = 4;
            this.tblPrinting.DockRow = 0;
            this.tblPrinting.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.tblPrinting.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPrint)});
            this.tblPrinting.Offset = 665;
            this.tblPrinting.Text = "Printing";
            // 
            // btnPrint
            // 
            this.btnPrint.Caption = "print";
            this.btnPrint.Hint = "Imprimir consulta";
            this.btnPrint.Id = 21;
            this.btnPrint.ImageIndex = 13;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrint_ItemClick);
            // 
            // printSystem
            // 
            this.printSystem.Links.AddRange(new object[] {
            this.printEngine});
            // 
            // printEngine
            // 
            this.printEngine.Component = this.dbGrid;
            this.printEngine.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("printEngine.ImageStream")));
            this.printEngine.PrintingSystem = this.printSystem;
            // 
            // dbGrid
            // 
            this.dbGrid.DataSource = this.dataViewToolbar;
            this.dbGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // dbGrid.EmbeddedNavigator
            // 
            this.dbGrid.EmbeddedNavigator.Name = "";
            this.dbGrid.Location = new System.Drawing.Point(0, 0);
            this.dbGrid.MainView = this.gridView1;
            this.dbGrid.Name = "dbGrid";
            this.dbGrid.Size = new System.Drawing.Size(792, 332);
            this.dbGrid.TabIndex = 8;
            this.dbGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Between;
            this.gridView1.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1});
            this.gridView1.GridControl = this.dbGrid;
            this.gridView1.GroupPanelText = "Arrastre un encabezado de columna aquí para agrupar por esa columna";
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            // 
            // pnGrid
            // 
            this.pnGrid.Controls.Add(this.dbGrid);
            this.pnGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnGrid.Location = new System.Drawing.Point(0, 26);
            this.pnGrid.Name = "pnGrid";
            this.pnGrid.Size = new System.Drawing.Size(792, 332);
            this.pnGrid.TabIndex = 8;
            // 
            // bar1
            // 
            this.bar1.BarName = "Export";
            this.bar1.DockCol = 3;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonItem1, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.bar1.Offset = 668;
            this.bar1.Text = "Export";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Exportar a Excel";
            this.barButtonItem1.Id = 25;
            this.barButtonItem1.ImageIndex = 21;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "Exportar";
            this.barSubItem1.Id = 23;
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barSubItem2
            // 
            this.barSubItem2.Caption = "Maestro";
            this.barSubItem2.Id = 24;
            this.barSubItem2.Name = "barSubItem2";
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar"});
            // 
            // dbToolbar
            // 
            this.dbToolbar.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.tblPrinting,
            this.bar1});
            this.dbToolbar.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnPrint,
            this.barButtonItem1,
            this.barSubItem1,
            this.barSubItem2});
            // 
            // frmGridToolbarBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(792, 358);
            this.Controls.Add(this.pnGrid);
            this.Name = "frmGridToolbarBase";
            this.Text = "frmGridToolbarBase";
            ((System.ComponentModel.ISupportInitialize)(this.dataViewToolbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.pnGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
