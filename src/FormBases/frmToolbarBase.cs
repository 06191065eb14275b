/*
 * Toolbar form that owns an LLToolbar and passes it what it needs for paging and data access. Init
 * calls base.Init so ModuleName is set, then gives the toolbar the user, module name and prefix.
 * It sets the page size from stored settings and restores the layout; derived forms supply
 * QueryParams before calling it. On Load, grid columns are best-fitted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Reflection;

using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

using RallaTor.Controls;
using RallaTor.Model;
using RallaTor.Utils;

namespace RallaTor.GUI.FormBases
{
	/// <summary>
	/// Summary description for frmToolbarBase.
	/// </summary>
	public partial class frmToolbarBase : frmBase
	{
		public LLToolbar dbToolbar;
		/// <summary>
		/// Read by frmDataViewToolbarBase.Init when it opens the toolbar, so it must be set before
		/// that call.
		/// </summary>
		private QueryParams queryParams;
		private bool xmlExists = false;

		private System.ComponentModel.IContainer components;

		public frmToolbarBase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Propiedades
		public QueryParams QueryParams 
		{
			set { this.queryParams = value; }
			get { return this.queryParams; }
		}
		#endregion
        /// <summary>
        /// Looks up PagingSize for the module key CApp.ModulePrefix plus ModuleName, and falls back
        /// to the TPPP parameter when that is null or DBNull. It uses 20 when the result is null or
        /// not positive, e.g. 0 gives 20 and 50 gives 50, while a non-numeric value makes int.Parse
        /// throw.
        /// </summary>
        protected virtual void SetPageSize()
        {
            QueryParams  qp = new QueryParams();
            qp.AddReplaceParam("MODULE", CApp.ModulePrefix + ModuleName);
            object pageSize = CApp.bll.GetSingleValue("PagingSize", qp, "General");
            if (pageSize == null || pageSize == DBNull.Value)
            {
                pageSize = CApp.GetParam("TPPP");
            }
			dbToolbar.PageSize = pageSize == null || int.Parse(pageSize.ToString()) <= 0 ? 20 : int.Parse(pageSize.ToString());
        }

		public override void Init(object[] pArgs)
		{
			// Runs first so ModuleName is set before it is handed to the toolbar and used by
			// SetPageSize.
			base.Init(pArgs);
			dbToolbar.User = CApp.usuario;
			dbToolbar.ModuleName = ModuleName;
			dbToolbar.ModulePrefix = CApp.ModulePrefix;
			SetPageSize();
			RestoreLayout();
        }

		#region Private Methods

		/// <summary>
		/// Empty hook wired to dbToolbar.OnUpdated; derived forms override it to react after a
		/// toolbar action, receiving the button that was clicked.
		/// </summary>
		public virtual void dbToolbar_OnUpdated(BarItem buttonClicked)
		{
		}
	
		#endregion
		private void frmToolbarBase_Load(object sender, System.EventArgs e)
		{
			// Best-fit runs only while xmlExists is false, and only on fields whose type is
			// exactly GridView.
			if (!xmlExists)
				foreach (FieldInfo fi in this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				{
					if (fi.FieldType == typeof(GridView))
					{
						((GridView)fi.GetValue(this)).BestFitColumns();
					}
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
            this.dbToolbar = new RallaTor.Controls.LLToolbar();
            ((System.ComponentModel.ISupportInitialize)(this.dbToolbar)).BeginInit();
            this.dbToolbar.Active = false;
            this.dbToolbar.BllInstance = null;
            this.dbToolbar.ConnectionName = "";
            this.dbToolbar.DataSource = null;
            this.dbToolbar.EntityClasifications = null;
            this.dbToolbar.Form = this;
            this.dbToolbar.MaxItemId = 21;
            this.dbToolbar.ModuleName = null;
            this.dbToolbar.PageSize = 20;
            this.dbToolbar.QueryName = null;
            this.dbToolbar.QueryParams = null;
            this.dbToolbar.User = null;
            this.dbToolbar.OnUpdated += new RallaTor.Controls.AfterActionEventHandler(this.dbToolbar_OnUpdated);
            // 
            // frmToolbarBase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(680, 273);
            this.Name = "frmToolbarBase";
            this.Text = "frmToolbarBase";
            this.Load += new System.EventHandler(this.frmToolbarBase_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dbToolbar)).EndInit();

        }
		#endregion
	}
}
