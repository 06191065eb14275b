/*
 * Asks for a supervisor password before entering a module. Init must come before showing the
 * dialog, because the click handler checks against the module it stores. A wrong password leaves
 * the dialog open.
 */
using System;
using System.Windows.Forms;

namespace RallaTor.GUI.Dialogs.MessageBoxes
{
	/// <summary>
	/// Pide la contraseña de un supervisor para entrar a un módulo al que el usuario no tiene
	/// acceso. Init recibe el módulo y su descripción; Aceptar cierra con OK solo cuando
	/// CApp.GetAccessByPassword concede el acceso.
	/// </summary>
	public class frmPassword : System.Windows.Forms.Form
	{
		private string modulo;
		private DevExpress.XtraEditors.LabelControl lblDescripcion;
		private DevExpress.XtraEditors.LabelControl lblMensaje;
		public DevExpress.XtraEditors.TextEdit textEdit1;
		private DevExpress.XtraEditors.SimpleButton btnAceptar;
		private DevExpress.XtraEditors.SimpleButton btnCancelar;

		public frmPassword()
		{
			InitializeComponent();
		}

		/// <summary>
		/// pArgs[0] is the module and must not be null, since ToString is called on it. pArgs[1] is
		/// the description; Convert.ToString turns null into "".
		/// </summary>
		public void Init(object[] pArgs)
		{
			modulo = pArgs[0].ToString();
			lblDescripcion.Text = Convert.ToString(pArgs[1]);
		}

		/// <summary>
		/// Aceptar has no DialogResult, so pressing Enter only runs this check. The dialog closes
		/// only when access is granted.
		/// </summary>
		private void btnAceptar_Click(object sender, EventArgs e)
		{
			if (CApp.GetAccessByPassword(modulo, textEdit1.Text))
			{
				DialogResult = DialogResult.OK;
				return;
			}
			lblMensaje.Text = "Contraseña incorrecta o sin acceso";
			textEdit1.Focus();
		}

		#region Código generado por el Diseñador de Windows Forms
		private void InitializeComponent()
		{
			this.lblDescripcion = new DevExpress.XtraEditors.LabelControl();
			this.lblMensaje = new DevExpress.XtraEditors.LabelControl();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.btnAceptar = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancelar = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// lblDescripcion
			// 
			this.lblDescripcion.Location = new System.Drawing.Point(12, 12);
			this.lblDescripcion.Name = "lblDescripcion";
			this.lblDescripcion.Size = new System.Drawing.Size(296, 20);
			// 
			// textEdit1
			// 
			this.textEdit1.Location = new System.Drawing.Point(12, 40);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.PasswordChar = '*';
			this.textEdit1.Size = new System.Drawing.Size(296, 20);
			this.textEdit1.TabIndex = 0;
			// 
			// lblMensaje
			// 
			this.lblMensaje.ForeColor = System.Drawing.Color.Red;
			this.lblMensaje.Location = new System.Drawing.Point(12, 66);
			this.lblMensaje.Name = "lblMensaje";
			this.lblMensaje.Size = new System.Drawing.Size(296, 20);
			// 
			// btnAceptar
			// 
			this.btnAceptar.Location = new System.Drawing.Point(152, 92);
			this.btnAceptar.Name = "btnAceptar";
			this.btnAceptar.Size = new System.Drawing.Size(75, 26);
			this.btnAceptar.TabIndex = 1;
			this.btnAceptar.Text = "&Aceptar";
			this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
			// 
			// btnCancelar
			// 
			this.btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancelar.Location = new System.Drawing.Point(233, 92);
			this.btnCancelar.Name = "btnCancelar";
			this.btnCancelar.Size = new System.Drawing.Size(75, 26);
			this.btnCancelar.TabIndex = 2;
			this.btnCancelar.Text = "&Cancelar";
			// 
			// frmPassword
			// 
			this.AcceptButton = this.btnAceptar;
			this.CancelButton = this.btnCancelar;
			this.ClientSize = new System.Drawing.Size(320, 130);
			this.Controls.Add(this.lblDescripcion);
			this.Controls.Add(this.textEdit1);
			this.Controls.Add(this.lblMensaje);
			this.Controls.Add(this.btnAceptar);
			this.Controls.Add(this.btnCancelar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPassword";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Contraseña de supervisor";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
