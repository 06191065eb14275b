/*
 * A fixed dialog with a title, a message and two buttons; the caller fills the public labels.
 * Aceptar closes with OK and Cancelar with Cancel, set through their DialogResult.
 */
using System.Windows.Forms;

namespace RallaTor.GUI.Dialogs.MessageBoxes
{
	/// <summary>
	/// Cuadro de mensaje de la aplicación: título, mensaje y los botones Aceptar ([F12]) y
	/// Cancelar ([Esc]) que cierran con OK o Cancel.
	/// </summary>
	public class dlgMessageBox : System.Windows.Forms.Form
	{
		public DevExpress.XtraEditors.LabelControl Title;
		public DevExpress.XtraEditors.LabelControl Message;
		public DevExpress.XtraEditors.SimpleButton btnAceptar;
		public DevExpress.XtraEditors.SimpleButton btnCancelar;

		public dlgMessageBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// F12 clicks Aceptar, which closes the dialog with OK. Esc is handled by CancelButton.
		/// Other keys go to the base handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F12)
			{
				btnAceptar.PerformClick();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#region Código generado por el Diseñador de Windows Forms
		private void InitializeComponent()
		{
			this.Title = new DevExpress.XtraEditors.LabelControl();
			this.Message = new DevExpress.XtraEditors.LabelControl();
			this.btnAceptar = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancelar = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// Title
			// 
			this.Title.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.Title.Location = new System.Drawing.Point(12, 12);
			this.Title.Name = "Title";
			this.Title.Size = new System.Drawing.Size(456, 20);
			// 
			// Message
			// 
			this.Message.Location = new System.Drawing.Point(12, 40);
			this.Message.Name = "Message";
			this.Message.Size = new System.Drawing.Size(456, 70);
			// 
			// btnAceptar
			// 
			this.btnAceptar.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnAceptar.Location = new System.Drawing.Point(12, 118);
			this.btnAceptar.Name = "btnAceptar";
			this.btnAceptar.Size = new System.Drawing.Size(456, 26);
			this.btnAceptar.TabIndex = 0;
			// 
			// btnCancelar
			// 
			this.btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancelar.Location = new System.Drawing.Point(12, 150);
			this.btnCancelar.Name = "btnCancelar";
			this.btnCancelar.Size = new System.Drawing.Size(456, 26);
			this.btnCancelar.TabIndex = 1;
			// 
			// dlgMessageBox
			// 
			this.AcceptButton = this.btnAceptar;
			this.CancelButton = this.btnCancelar;
			this.ClientSize = new System.Drawing.Size(480, 188);
			this.Controls.Add(this.Title);
			this.Controls.Add(this.Message);
			this.Controls.Add(this.btnAceptar);
			this.Controls.Add(this.btnCancelar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgMessageBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
