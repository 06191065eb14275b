/*
 * Root form for the application's windows. Init derives ModuleName from the form's Name and then
 * calls the overridable SetCaption, and F1 or ShowHelp opens the compiled help file at its welcome
 * page. Derived forms extend Init and call base.Init first, so ModuleName is ready for what
 * follows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RallaTor.Controls;

namespace RallaTor.GUI.FormBases
{
	/// <summary>
	/// Summary description for frmBase.
	/// </summary>
	public class frmBase : System.Windows.Forms.Form
	{		
		private string columnCaption;
		private string moduleName;
        public System.Data.DataRowView currentRow;

		private System.ComponentModel.IContainer components;

		public frmBase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Propiedades
		protected string ColumnCaption 
		{
			set { columnCaption = value;}
			get { return columnCaption;  }
		}
        
		public string ModuleName 
		{
			set { moduleName = value;} 
			get {return moduleName;}
		} 
		#endregion

		public virtual void Init(object[] pArgs) 
		{
           // Drops the first three characters of the form name, e.g. a form named frmClientes
           // gives Clientes; a Name shorter than three characters makes Substring throw.
           moduleName = this.Name.Substring(3, this.Name.Length - 3);
           // moduleName must be set before SetCaption()
           SetCaption();
		}

		protected virtual void SetCaption()
		{
            //Form Text
		}

		public virtual void ShowHelp()
		{
            try
            {
                // Reuses the HelpRequested handler with null arguments, which is why that handler
                // checks hlpevent for null.
                this.frmBase_HelpRequested(null, null);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
		}

        /// <summary>
        /// Returns the first row of the first table and throws if the set has no tables or the
        /// table is empty.
        /// </summary>
        public virtual System.Data.DataRow firstRow(System.Data.DataSet ds)
        {
            return ds.Tables[0].Rows[0];

        }

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Mono no convierte F1 en HelpRequested: aquí se pide la ayuda como lo haría Windows.
			if (keyData == Keys.F1)
			{
				OnHelpRequested(new HelpEventArgs(Control.MousePosition));
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

        private void frmBase_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            string helpPath = @"ayuda\ayuda.chm";
            string helpFile = "Bienvenidos.htm";
            try
            {
                // The path is CApp.ExeDir joined directly to a relative folder, so it relies on
                // ExeDir ending with a separator; failures are logged, not shown to the user.
                Help.ShowHelp(this,CApp.ExeDir+helpPath, helpFile);
            }
            catch (Exception ex)
            {
                CApp.EventLog.WriteLog(ex);
            }
           
            // Marks the F1 event handled so it is not passed on to parent controls.
            if (hlpevent != null)
                hlpevent.Handled = true;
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
            this.SuspendLayout();
            // 
            // frmBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "frmBase";
            this.Text = "frmBase";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmBase_HelpRequested);
            this.ResumeLayout(false);

		}
		#endregion

	}
}
