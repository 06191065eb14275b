/*
 * Static application services for a WinForms client built on DevExpress controls, which other
 * forms reach without creating an instance. The class holds shared session state (server access
 * object, main MDI form, skin settings, current user) and uses it to open child forms, check a
 * user's access to named modules, show the shared message dialog, read and write parameters and
 * sequences, and translate forms and text. Most database work goes through CApp.bll with named
 * queries in the "General" group and parameters built in a QueryParams. Many methods read CApp's
 * fields rather than the matching fields declared here, so those must be set up before the methods
 * are called.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Design;
using DevExpress.XtraTreeList.Design;
using DevExpress.XtraVerticalGrid.Design;
using DevExpress.LookAndFeel;
using RallaTor.BLL;
using RallaTor.Model;
using RallaTor.Utils;
using RallaTor.Controls;
using RallaTor.GUI.FormBases;
using RallaTor.GUI.Dialogs.MessageBoxes;

namespace RallaTor.GUI
{
	public class CAppP
	{
		public static BLLServer bll;
		public static string conexion;
		public static string cnnDescription;
		public static Form MainForm;
		public static string ExeDir;
		public static string SkinName;
		public static string SkinFormat;
		public static string ModulePrefix;
		public static string SolutionModule;
		public static bool CreateModules;
		public static string idioma;
		public static string HelpFileName;
		public static DevExpress.XtraGrid.Design.XAppearances xsGrid;
		public static DevExpress.XtraVerticalGrid.Design.XAppearances xsVGrid;
		public static DevExpress.XtraTreeList.Design.XAppearances xsTree;
		public static LLEventLog EventLog;

		private static string pUsuario;
		/// <summary>
		/// Reading this property returns Supervisor once, if it is set to non-empty text, and
		/// clears it at the same time; later reads go back to the value stored by the setter. For
		/// example, with Supervisor = "S1" and the stored user "U1", the first read gives "S1" and
		/// the second gives "U1".
		/// </summary>
		public static String usuario
		{
			get 
			{
				string tmp = null;
				if(Helpers.ObjToStr(Supervisor)!=String.Empty)
				{
					tmp = Supervisor;
					Supervisor = null;
				}
				else 
					tmp = pUsuario;
				return tmp;
			}
			set 
			{
				pUsuario = value; 
			}
		}
		public static string Supervisor;

		public static dlgMessageBox messageBoxForm;

		public CAppP()
		{

		}

		/// <summary>
		/// Loads the grid, vertical grid and tree list appearance files from CApp.ExeDir, which is
		/// joined directly to the file name, so it must end with a path separator.
		/// </summary>
		public static void InitSkinsDesigners()
		{
			xsGrid = new DevExpress.XtraGrid.Design.XAppearances(CApp.ExeDir + "DevExpress.XtraGrid.Appearances.xml");
			xsVGrid = new DevExpress.XtraVerticalGrid.Design.XAppearances(CApp.ExeDir + "DevExpress.XtraVerticalGrid.Appearances.xml");
			xsTree = new DevExpress.XtraTreeList.Design.XAppearances(CApp.ExeDir + "DevExpress.XtraTreeList.Appearances.xml");
		}

		/// <summary>
		/// Sets CApp.SkinName to the argument and maps five fixed names to the built-in DevExpress
		/// styles; any other name is passed to SetSkinStyle as a skin name. SkinFormat is
		/// "(Default)" for every case except "Office2003", which sets "Blue Office".
		/// </summary>
		public static void SetSkins(string SkinName)
		{
			CApp.SkinName = SkinName;
			CApp.SkinFormat = "(Default)";
			switch(SkinName)
			{
				case "Default":
					UserLookAndFeel.Default.SetDefaultStyle();
					break;
				case "WindowsXP":
					UserLookAndFeel.Default.SetWindowsXPStyle(); 
					break;
				case "Office2000":					
					UserLookAndFeel.Default.SetFlatStyle();
					break;
				case "OfficeXP":					
					UserLookAndFeel.Default.SetUltraFlatStyle();
					break;
				case "Office2003":
					CApp.SkinFormat = "Blue Office";
					UserLookAndFeel.Default.SetOffice2003Style();
					break;
				default:
					UserLookAndFeel.Default.SetSkinStyle(CApp.SkinName);
					break;
			}
		}

		/// <summary>
		/// Muestra un Formulario
		/// </summary>
		/// <param name="pFormBaseType">El tipo de instancia del formulario que se desea crear</param>
		/// <param name="pText">El texto que aparecerá en el título del formulario, se permite colocar nulo para que se coloque el nombre base del formulario</param>
		/// <returns>El formulario creado como un frmBase</returns>
		public static frmBase CreateForm(Type pFormBaseType, string pText)
		{
			return CreateForm(pFormBaseType, pText, false);
		}
	
		public static frmBase CreateForm(Type pFormBaseType, bool pOpenModal)
		{
			return CreateForm(pFormBaseType, null, false, null, pOpenModal);
		}

		public static frmBase CreateForm(Type pFormBaseType, string pText, bool pOneInstance)
		{
			return CreateForm(pFormBaseType, pText, pOneInstance, null);
		}
		public static frmBase CreateForm(Type pFormBaseType, string pText, object[] pArgs)
		{
			return CreateForm(pFormBaseType, pText, false, pArgs);
		}

		public static frmBase CreateForm(Type pFormBaseType, string pText, bool pOneInstance, object[] pArgs)
		{
			return CreateForm(pFormBaseType, pText, pOneInstance, pArgs, false);
		}
		/// <summary>
		/// All CreateForm overloads end here, with null text, no single-instance check, no
		/// arguments and non-modal display as their defaults. With pOneInstance set, an existing
		/// MDI child of exactly pFormBaseType is brought to the front and returned without a new
		/// one being made. The wait cursor is restored in the finally block on every path.
		/// </summary>
		public static frmBase CreateForm(Type pFormBaseType, string pText, bool pOneInstance, object[] pArgs, bool pOpenModal)
		{							
			Cursor current = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{				
				if(pOneInstance)
				{
					// Any exception while scanning MainForm.MdiChildren is swallowed, and a new
					// instance is created as if none had been found.
					try
					{
						foreach(Form f in MainForm.MdiChildren)
						{
							if(f.GetType() == pFormBaseType)
							{
								f.Activate();
								return (frmBase)f;
							}
						}					
					}
					catch
					{
					}					
				}
				try
				{
					// pFormBaseType must have a public parameterless constructor and derive from
					// frmBase. Any failure here, in Init or while showing the form is reported in
					// a message box, and the method returns null.
					frmBase f = (frmBase)Activator.CreateInstance(pFormBaseType);
					if(pText!=null)
						f.Text = pText;
					f.Init(pArgs);
					// ShowDialog returns only when the modal form closes, so in that case the form
					// handed back has already been closed.
					if(pOpenModal)
					{
						f.ShowDialog();
					}
					else
					{
						f.MdiParent = CAppP.MainForm;
						f.Show();
					}
					return f;
				}
				catch(Exception e)
				{
					XtraMessageBox.Show(e.Message);
					return null;
				}
			}
			finally
			{
				Cursor.Current = current;
			}			
		}

		public static bool ValidateAccess(string pModule, string pDescription)
		{
			return ValidateAccess(pModule, pDescription, false);
		}

		/// <summary>
		/// Valida el acceso a un modulo de CAcceso
		/// </summary>
		/// <param name="pModule">Modulo a validar acceso</param>
		public static bool ValidateAccess(string pModule, string pDescription, bool restrictedAccess)
		{
			QueryParams Parameters = new QueryParams();
			Parameters.AddReplaceParam("MODULO", CApp.ModulePrefix + pModule);		
			object o = CApp.bll.GetSingleValue("MODULEEXISTS", Parameters, "General");
			if(Helpers.ObjToInt64(o) == 0)
			{
				if(!CApp.CreateModules)
				{
					return true;
				}
				Parameters.AddReplaceParam("PADRE", CApp.SolutionModule);
				Parameters.AddReplaceParam("DESCRIPCION", pDescription);
				// Parameters still holds MODULO from the existence check, so the insert gets the
				// name, parent and description together.
				CApp.bll.ExecuteSql("InsertModule", Parameters, "General");
			}
			if(!GetAccess(CApp.ModulePrefix + pModule))
			{
				if(!restrictedAccess)
				{

					using(frmPassword pwd = new frmPassword())
					{
						pwd.Init(new object[]{CApp.ModulePrefix + pModule, pDescription});
						pwd.ShowDialog();
						if(pwd.DialogResult == DialogResult.OK)
						{
							return true;
						}
						return false;
					}
				}
				else
				{
					CApp.ShowMessage("El usuario no tiene acceso a esta opción", pDescription, true);
					return false;
				}
			}
			return true;
		}

		public static bool GetAccess(string pModule)
		{
			return GetAccess(pModule, CApp.usuario);
		}

		/// <summary>
		/// Access is granted when the USERINMODULE query returns a nonzero count for this user and
		/// module.
		/// </summary>
		public static bool GetAccess(string pModule, string pUserId)
		{
			QueryParams Parameters = new QueryParams();
			Parameters.AddReplaceParam("USUARIO", pUserId);
			Parameters.AddReplaceParam("MODULO", pModule);
			object o = CApp.bll.GetSingleValue("USERINMODULE", Parameters, "General");
			if(Helpers.ObjToInt64(o) == 0)
				return false;
			return true;
		}

		public static bool GetAccessByPassword(string pModule, string pPassword)
		{
			QueryParams Parameters = new QueryParams();
			Parameters.AddReplaceParam("PASSWORD", pPassword);
			Parameters.AddReplaceParam("MODULO", pModule);
			// Unlike the other lookups, this call passes an extra true argument to GetSingleValue.
			object o = CApp.bll.GetSingleValue("USERINMODULEBYPWD", Parameters, "General",true);
			if(Helpers.ObjToInt64(o) == 0)
				return false;
			return true;
		}

		/// <summary>
		/// Both ShowMessage overloads reuse one dlgMessageBox, created on first use and kept in
		/// messageBoxForm, so its title, text and buttons are reset on every call. DialogResult is
		/// set to None before showing so an earlier answer is not carried over.
		/// </summary>
		public static void ShowMessage(string Message, string Title, bool traducir)
		{
			
				if(messageBoxForm == null)
					messageBoxForm = new dlgMessageBox();

			messageBoxForm.Title.Text = Title;
			messageBoxForm.Message.Text = Message;
			messageBoxForm.btnAceptar.Text =  "[F12]                                                                  &Aceptar";
			if (traducir == true)
			{
				messageBoxForm.Title.Text = TraducirPalabra(Title);
				messageBoxForm.Message.Text = TraducirPalabra(Message);
				messageBoxForm.btnAceptar.Text = TraducirPalabra(messageBoxForm.btnAceptar.Text);
			}
			messageBoxForm.DialogResult = DialogResult.None;
			Form active = Form.ActiveForm;
			try
			{
				messageBoxForm.Parent = messageBoxForm.FindForm();
			}
			catch{}
			messageBoxForm.btnCancelar.Visible = false;
			try
			{
				// The dialog is shown owned by the form that was active when the call began, and
				// shown without an owner if that throws.
				messageBoxForm.ShowDialog(active);
			}
			catch
			{
				messageBoxForm.ShowDialog();
			}
		}


		/// <summary>
		/// Shows the shared dialog with both buttons and returns the button the user chose. yesNo
		/// picks Si/No labels, otherwise Aceptar/Cancelar; with traducir set, all four labels are
		/// translated before one pair is used.
		/// </summary>
		public static DialogResult ShowMessage(string Message, string Title, bool traducir, bool yesNo)
		{
			string AceptarMessage = "[F12]                                                                  &Si";
			string CancelarMessage = "[Esc]                                                                  &No";

			string AceptarMessage1 = "[F12]                                                                  &Aceptar";
			string CancelarMessage1 = "[Esc]                                                                  &Cancelar";

			if(messageBoxForm == null)
				messageBoxForm = new dlgMessageBox();
            
			messageBoxForm.Title.Text = Title;
			messageBoxForm.Message.Text = Message;
			if (traducir == true)
			{
				messageBoxForm.Title.Text = TraducirPalabra(Title);
				messageBoxForm.Message.Text = TraducirPalabra(Message);
				AceptarMessage = TraducirPalabra(AceptarMessage);
				CancelarMessage = TraducirPalabra(CancelarMessage);
				AceptarMessage1 = TraducirPalabra(AceptarMessage1);
				CancelarMessage1 = TraducirPalabra(CancelarMessage1);
			}
			if(yesNo)
			{
				messageBoxForm.btnAceptar.Text =AceptarMessage;
				messageBoxForm.btnCancelar.Text = CancelarMessage ;
			}
			else
			{
				messageBoxForm.btnAceptar.Text = AceptarMessage1;
				messageBoxForm.btnCancelar.Text = CancelarMessage1;
			}
			messageBoxForm.DialogResult = DialogResult.None;
			Form active = Form.ActiveForm;
			try
			{
				messageBoxForm.Parent = active;
			}
			catch{}
			messageBoxForm.btnCancelar.Visible = true;
			try
			{
				messageBoxForm.ShowDialog(active);
			}
			catch
			{
				messageBoxForm.ShowDialog();
			}
			return messageBoxForm.DialogResult;
		}
		public static object GetParam(string paramName)
		{
			QueryParams Parameters = new QueryParams();
			Parameters.AddReplaceParam("Param", paramName);
			return CApp.bll.GetSingleValue("GetParam", Parameters, "General");
		}

		public static void SetParam(string paramName, string pValue)
		{
			QueryParams Parameters = new QueryParams();
			Parameters.AddReplaceParam("Param", paramName);
			Parameters.AddReplaceParam("Value", pValue);
			CApp.bll.ExecuteSql("SetParam", Parameters, "General");
		}
		/// <summary>
		/// Same as GetSecuence; the SECUENCIA query is given the sequence name.
		/// </summary>
		public static object GetSequence(string pSequence)
		{
			return GetSecuence(pSequence);
		}
		public static object GetSecuence(string pSequence)
		{
			QueryParams Parameters = new QueryParams();
			Parameters.AddReplaceParam("SECUENCIA", pSequence);
			return CApp.bll.GetSingleValue("SECUENCIA", Parameters, "General");
		}
		public static string GetCurrencySymbol(string moneda)
		{
			QueryParams Parameters = new QueryParams();
			Parameters.AddReplaceParam("MONEDA", moneda);
			return CApp.bll.GetSingleValue("SimboloMoneda", Parameters, "General").ToString();
		}
		public static string GetMeaning(string domain, string valor)
		{
			QueryParams Parameters = new QueryParams();
			Parameters.AddReplaceParam("DOMAIN", domain);
			Parameters.AddReplaceParam("VALUE", valor);
			return CApp.bll.GetSingleValue("Significado", Parameters, "General").ToString();
		}

		//verifico si el bll genero un mensaje
		public static void bll_OnBllError(Errors errors)
		{
			string err = null;
			foreach (Errors.BLLErrorsRow row in errors.BLLErrors.Rows)
			{
				if (row.ErrorType == "ERROR")
				{
					// err starts as null, and string concatenation treats null as empty, so the
					// first error yields just its message and a newline.
					err += row.Message + "\n";
				}
				else if (row.ErrorType == "MESSAGES"){
					XtraMessageBox.Show(MainForm, row.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			if (err != null)
			{
				errors.BLLErrors.Clear();
				throw new Exception(err);
			}		
		}

		public static void RunProcedure(string pProcedureName, string pModule, string pTitle)
		{
			RunProcedure(pProcedureName, pModule, pTitle, null);
		}
	
		public static void RunProcedure(string pProcedureName, string pModule, string pTitle, QueryParams pQueryParams)
		{
			Cursor old = Cursor.Current;
			if(ValidateAccess(pProcedureName, pTitle))
			{
				object[] args = new object[] {pProcedureName, pModule, pQueryParams};
			}		
		}

		public static string GetLineasDocumento()
		{
			// The key is opened under the current user; if it is absent, or the value is missing,
			// an empty string is returned.
			using(Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Telbefen\POS Retail 8.0.0", true))
			{
				return key == null ? "" : key.GetValue("LineasDocumento", "").ToString();
			}
		}

		#region Licencia
		public static bool ValidateLicence()
		{
			return true;
		}
		#endregion

		/// <summary>
		/// Every translation helper builds a new Idioma from CApp.idioma on each call, so a change
		/// to that language takes effect on the next call.
		/// </summary>
		public static void TraducirForm(Form form)
		{
			Idioma traducido = new Idioma(CApp.idioma);
			traducido.Traducir(form);
			return;
		}

		public static void TraducirForm(UserControl form)
		{
			Idioma traducido = new Idioma(CApp.idioma);
			traducido.Traducir(form);
			return;
		}
		public static void TraducirForm(LLToolbar form)
		{
			Idioma traducido = new Idioma(CApp.idioma);
			traducido.Traducir(form);
			return;
		}
		public static void TraducirForm(UserControl form, LLToolbar toolbar)
		{
			Idioma traducido = new Idioma(CApp.idioma);
			traducido.Traducir(form, toolbar);
			return;
		}
		public static void TraducirForm(Form form, LLToolbar toolbar)
		{
			Idioma traducido = new Idioma(CApp.idioma);
			traducido.Traducir(form, toolbar);
			return;
		}

		public static void TraducirForm(Form form, BarManager manager)
		{
			Idioma traducido = new Idioma(CApp.idioma);
			traducido.Traducir(form, manager);
			return;
		}

		public static string TraducirPalabra(string palabra)
		{
			Idioma traducido = new Idioma(CApp.idioma);
			return traducido.traduccion(palabra);
		}

	}
}
