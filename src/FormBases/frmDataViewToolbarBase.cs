/*
 * Adds a DataView to the toolbar form and, on Init, binds the toolbar to it and opens it with the
 * current QueryParams through CApp.bll. On closing it first pushes pending edits from grid and
 * vertical-grid fields into the data. It then asks whether to save when the DataSet holds changes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout; 

using RallaTor.Controls;
using RallaTor.Utils;
using RallaTor.Model;

namespace RallaTor.GUI.FormBases
{
	/// <summary>
	/// Summary description for frmDataViewToolbarBase.
	/// </summary>
	public class frmDataViewToolbarBase : frmToolbarBase
	{
		/// <summary>
		/// Data source shared by dbToolbar and any grid a derived form binds to it; its Table and
		/// DataSet must exist by the time the form closes.
		/// </summary>
		public System.Data.DataView  dataViewToolbar;

		private System.ComponentModel.IContainer components;

		public frmDataViewToolbarBase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public override void Init(object[] pArgs)
		{
			// base.Init must run first so the toolbar already has its user, module and page size
			// before Open loads data; derived forms set QueryParams before reaching this call.
			base.Init(pArgs);
            dbToolbar.SetDataBinding(dataViewToolbar);
            dbToolbar.Open(CApp.bll, CApp.bll.DefaultConnName, QueryParams);
        }

		protected virtual void frmDataViewToolbarBase_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // Reflection finds private fields of this runtime type plus non-private fields
            // inherited from bases, and matches exact types, so subclasses of GridView or
            // VGridControl are skipped; posting editors here makes in-progress cell edits count
            // toward HasChanges.
            foreach (FieldInfo fi in this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (fi.FieldType == typeof(GridView))
                {
                    ((GridView)fi.GetValue(this)).PostEditor();
                    ((GridView)fi.GetValue(this)).UpdateCurrentRow();

                }
                else if (fi.FieldType == typeof(DevExpress.XtraVerticalGrid.VGridControl))
                {
                    ((DevExpress.XtraVerticalGrid.VGridControlBase)fi.GetValue(this)).FocusFirst();
                    ((DevExpress.XtraVerticalGrid.VGridControlBase)fi.GetValue(this)).UpdateFocusedRecord();
                }
            }
           
            if (dataViewToolbar.Table.DataSet.HasChanges())
            {
                DialogResult dr;
                // Yes saves and lets the form close, No closes without saving, and Cancel sets
                // e.Cancel to keep the form open.
                if ((dr = DevExpress.XtraEditors.XtraMessageBox.Show("Desea guardar sus cambios?", "Advertencia", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))!=DialogResult.Cancel)
                {
                    if (dr == DialogResult.Yes)
                    {
                        dbToolbar.SaveData();
                        return;
                    }
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
                // Reached only after the user answers No.
                e.Cancel = false;
            
            }    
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
		private void InitializeComponent()
		{
            this.dataViewToolbar = new System.Data.DataView();
            ((System.ComponentModel.ISupportInitialize)(this.dbToolbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewToolbar)).BeginInit();
            // 
            // frmDataViewToolbarBase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(680, 254);
            this.Name = "frmDataViewToolbarBase";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDataViewToolbarBase_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.dbToolbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewToolbar)).EndInit();

        }
		#endregion
	}
}
