/*
 * Handles three jobs for the GUI layer: sending an ISO message over TCP and reading the reply,
 * holding application-wide static state and helpers, and catching unhandled UI-thread exceptions.
 * CanalTCP.Send opens a new connection through Connect, writes the message as ASCII and hands off
 * to receive, which reads until the closing tag, unpacks the reply and closes the socket, so each
 * Send uses one connection. CApp's static fields (bll, MainForm, ModulePrefix, idioma, EventLog)
 * must be assigned before its helpers run, because most helpers call bll or read them directly.
 * Errors are shown through CApp.ShowMessage, which reuses one shared dialog instance.
 */
namespace RallaTor.GUI
{
    using RallaTor.BLL;
    using RallaTor.Controls;
    using RallaTor.GUI.Dialogs.MessageBoxes;
    using RallaTor.GUI.FormBases;
    using RallaTor.Utils;
    using System;
    using System.Net.Sockets;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// One TCP exchange per Send call: Send owns the tcpClient and networkStream fields, Connect
    /// replaces tcpClient on every call, and receive closes it when the reply has been read.
    /// </summary>
    public class CanalTCP
    {
        /// <summary>
        /// Host, port and timeout are stored as text and parsed only in Connect, so a bad value
        /// surfaces when sending, not when the object is built.
        /// </summary>
        private string host;
        private string port;
        private string timeout;
        private TcpClient tcpClient;
        private NetworkStream networkStream;

        public CanalTCP(string host, string port, string timeout)
        {
            this.host = host;
            this.port = port;
            this.timeout = timeout;
        }

        public string Host { get { return this.host; } set { this.host = value; } }

        public string Port { get { return this.port; } set { this.port = value; } }

        public string Timeout { get { return this.timeout; } set { this.timeout = value; } }

        /// <summary>
        /// Returns the unpacked reply, or null if the connection failed or any caught error
        /// occurred; failures are shown to the user instead of being thrown. A non-numeric Port or
        /// Timeout makes int.Parse throw FormatException, which none of these handlers catch, so it
        /// reaches the caller.
        /// </summary>
        public ISOMsg Send(ISOMsg m)
        {
            ISOMsg response = null;
            try
            {
                if (this.Connect())
                {
                    // The whole message goes out in a single Write of its ASCII bytes, with no
                    // length prefix; the reply's end is found by its closing tag in receive.
                    byte[] bytes = Encoding.ASCII.GetBytes(m.toString());
                    this.networkStream = this.tcpClient.GetStream();
                    this.networkStream.Write(bytes, 0, bytes.Length);
                    // receive catches its own IO errors and returns null, so the handlers below
                    // mostly cover failures from the Write.
                    response = this.receive();
                }
            }
            catch (SocketException exception)
            {
                CApp.ShowMessage(exception.Message, "Error al enviar el Mensaje", false);
                try
                {
                    this.tcpClient.Close();
                }
                catch (ApplicationException closeException)
                {
                    CApp.ShowMessage(closeException.Message, "No fue posible cerrar la conexion TCP", false);
                }
            }
            catch (System.IO.IOException exception)
            {
                CApp.ShowMessage(exception.Message, "Error al recibir el Mensaje de Respuesta", false);
                try
                {
                    this.tcpClient.Close();
                }
                catch (ApplicationException closeException)
                {
                    CApp.ShowMessage(closeException.Message, "No fue posible cerrar la conexion TCP", false);
                }
            }
            catch (ApplicationException exception)
            {
                CApp.ShowMessage(exception.Message, "Error al enviar el mensaje", false);
                try
                {
                    this.tcpClient.Close();
                }
                catch (ApplicationException closeException)
                {
                    CApp.ShowMessage(closeException.Message, "No fue posible cerrar la conexion TCP", false);
                }
            }
            return response;
        }

        /// <summary>
        /// Returns true only after a successful Connect; on a socket error the new client is closed
        /// and false is returned. Timeout is read as milliseconds because it goes straight into
        /// TcpClient.ReceiveTimeout.
        /// </summary>
        private bool Connect()
        {
            this.tcpClient = new TcpClient();
            try
            {
                // The receive timeout is set before connecting so that every later Read in receive
                // is bounded by it.
                this.tcpClient.ReceiveTimeout = int.Parse(this.Timeout);
                this.tcpClient.Connect(this.Host, int.Parse(this.Port));
                return true;
            }
            catch (SocketException exception)
            {
                Console.WriteLine("No fue posible conectarse via TCP: {0}", exception);
                this.tcpClient.Close();
                return false;
            }
            catch (ApplicationException exception)
            {
                Console.WriteLine("No fue posible conectarse via TCP: {0}", exception);
                try
                {
                    this.tcpClient.Close();
                }
                catch (ApplicationException closeException)
                {
                    Console.WriteLine("No fue posible cerrar la conexion TCP: {0}", closeException);
                }
            }
            // Reached after the ApplicationException handler, which does not return itself.
            return false;
        }

        /// <summary>
        /// Accumulates ASCII text across Reads until it ends with the closing isomsg tag followed
        /// by CRLF, then unpacks it. Example: replies arriving in chunks "&lt;isomsg&gt;...",
        /// "...&lt;/iso" and "msg&gt;\r\n" are joined, and the loop stops after the third Read.
        /// </summary>
        private ISOMsg receive()
        {
            string str = "";
            ISOMsg msg = null;
            byte[] buffer = null;
            try
            {
                int count;
                do
                {
                    // Allocates one byte more than the receive buffer size, but the Read below
                    // fills at most ReceiveBufferSize bytes.
                    buffer = new byte[this.tcpClient.ReceiveBufferSize + 1];
                    count = this.networkStream.Read(buffer, 0, this.tcpClient.ReceiveBufferSize);
                    // A zero-byte Read means the peer closed the connection; throwing here keeps
                    // the loop from spinning forever on a closed stream and routes to the
                    // IOException handler.
                    if (count == 0) throw new System.IO.IOException("La conexión se cerró antes de recibir el mensaje completo");
                    str = str + Encoding.ASCII.GetString(buffer, 0, count);
                }
                while (!str.EndsWith("</isomsg>\r\n", StringComparison.Ordinal));
                msg = ISOMsg.unpack(str);
                // The socket is closed after a successful unpack, so the same CanalTCP needs a
                // fresh Connect (done inside Send) for the next message.
                this.tcpClient.Close();
            }
            catch (System.IO.IOException exception)
            {
                CApp.ShowMessage(exception.Message, "Error al recibir el Mensaje de Respuesta", false);
                try
                {
                    this.tcpClient.Close();
                }
                catch (ApplicationException closeException)
                {
                    CApp.ShowMessage(closeException.Message, "No fue posible cerrar la conexion TCP", false);
                }
            }
            catch (ApplicationException exception)
            {
                CApp.ShowMessage(exception.Message, "Error al recibir el Mensaje de Respuesta", false);
                try
                {
                    this.tcpClient.Close();
                }
                catch (ApplicationException closeException)
                {
                    CApp.ShowMessage(closeException.Message, "No fue posible cerrar la conexion TCP", false);
                }
            }
            return msg;
        }
    }

    /// <summary>
    /// Static application context shared by every form: the data-access object, the main MDI form,
    /// module and skin settings, the current user and translation language. Nothing here is
    /// per-instance, so any change is visible to every caller.
    /// </summary>
    public class CApp
    {
        public static BLLServer bll;
        public static string cnnDescription;
        public static string conexion;
        public static DevExpress.XtraGrid.Design.XAppearances xsGrid;
        public static DevExpress.XtraVerticalGrid.Design.XAppearances xsVGrid;
        public static DevExpress.XtraTreeList.Design.XAppearances xsTree;
        public static string ExeDir;
        public static bool CreateModules;
        public static string SolutionModule;
        public static string ModulePrefix;
        public static Form MainForm;
        public static string SkinName;
        public static string SkinFormat;
        public static string vLectorBac;
        public static string idioma;
        public static string HelpFileName;
        public static LLEventLog EventLog;
        /// <summary>
        /// The backing fields for usuario and password; their getters add supervisor-override
        /// behaviour.
        /// </summary>
        private static string pUsuario;
        private static string pPassword;
        public static string Supervisor;
        private static decimal dDocument;

        public static decimal Document
        {
            get { return dDocument; }
            set { dDocument = value; }
        }

        /// <summary>
        /// While Supervisor holds a non-empty value, one read returns it and clears it, so a
        /// supervisor identity applies to exactly one lookup; after that, reads fall back to the
        /// logged-in user in pUsuario.
        /// </summary>
        public static string usuario
        {
            get
            {
                string str = null;
                if (Helpers.ObjToStr(Supervisor)!=string.Empty)
                {
                    str = Supervisor;
                    Supervisor = null;
                }
                else
                {
                    str = pUsuario;
                }
                return str;
            }
            set { pUsuario = value; }
        }

        /// <summary>
        /// Always returns pPassword; when Supervisor is set, the read also clears pPassword, so a
        /// second read in that case yields null.
        /// </summary>
        public static string password
        {
            get
            {
                string str = null;
                // This must be read before usuario in the same check, because reading usuario
                // clears Supervisor and would disable this branch.
                if (Helpers.ObjToStr(Supervisor) != string.Empty)
                {
                    str = pPassword;
                    pPassword = null;
                }
                else
                {
                    str = pPassword;
                }
                return str;
            }
            set { pPassword = value; }
        }

        public static string Sup;

        public static dlgMessageBox messageBoxForm;

        /// <summary>
        /// Loads the grid, vertical-grid and tree-list appearance files from ExeDir, so ExeDir must
        /// already end with a path separator.
        /// </summary>
        public static void InitSkinsDesigners()
        {
            xsGrid = new DevExpress.XtraGrid.Design.XAppearances(ExeDir + @"DevExpress.XtraGrid.Appearances.xml");
            xsVGrid = new DevExpress.XtraVerticalGrid.Design.XAppearances(ExeDir + @"DevExpress.XtraVerticalGrid.Appearances.xml");
            xsTree = new DevExpress.XtraTreeList.Design.XAppearances(ExeDir + @"DevExpress.XtraTreeList.Appearances.xml");
        }

        /// <summary>
        /// Applies a named look-and-feel; the built-in style names map to dedicated DevExpress
        /// calls and any other name is treated as a skin name. SkinFormat is "(Default)" for every
        /// name except "Office2003", which sets "Blue Office".
        /// </summary>
        public static void SetSkins(string SkinName)
        {
            CApp.SkinName = SkinName;
            SkinFormat = "(Default)";
            switch (SkinName)
            {
                case "Default":
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetDefaultStyle();
                    break;
                case "WindowsXP":
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetWindowsXPStyle();
                    break;
                case "Office2000":
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetFlatStyle();
                    break;
                case "OfficeXP":
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetUltraFlatStyle();
                    break;
                case "Office2003":
                    SkinFormat = "Blue Office";
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetOffice2003Style();
                    break;
                default:
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(CApp.SkinName);
                    break;
            }
        }

        /// <summary>
        /// The short CreateForm overloads all forward to the five-argument version, defaulting to
        /// not single-instance, no init arguments and non-modal. The (Type, bool) overload leaves
        /// the caption unchanged.
        /// </summary>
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
        /// Shows a form of the given frmBase type and returns it, or null if creating, initialising
        /// or showing it failed (the error is displayed). With pOneInstance, an open MDI child of
        /// exactly that type is activated and returned instead of creating another; subclasses do
        /// not match. The wait cursor is restored in finally on every path, including the early
        /// return.
        /// </summary>
        public static frmBase CreateForm(Type pFormBaseType, string pText, bool pOneInstance, object[] pArgs, bool pOpenModal)
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (pOneInstance)
                {
                    try
                    {
                        foreach (Form child in MainForm.MdiChildren)
                        {
                            if (child.GetType() == pFormBaseType)
                            {
                                child.Activate();
                                return (frmBase)child;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                frmBase form;
                try
                {
                    form = (frmBase)Activator.CreateInstance(pFormBaseType);
                    if (pText != null)
                    {
                        form.Text = pText;
                    }
                    // Init runs before the form is shown, so it receives pArgs while the form is
                    // still hidden.
                    form.Init(pArgs);
                    if (pOpenModal)
                    {
                        // Modal forms are not attached to MainForm; only non-modal ones become MDI
                        // children.
                        form.ShowDialog();
                    }
                    else
                    {
                        form.MdiParent = MainForm;
                        form.Show();
                    }
                }
                catch (Exception exception)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(exception.Message);
                    return null;
                }
                return form;
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Returns true when the current user may open the module. An unknown module is allowed
        /// outright unless CreateModules is set, in which case it is registered under
        /// SolutionModule and then checked normally.
        /// </summary>
        public static bool ValidateAccess(string pModule, string pDescription)
        {
            return ValidateAccess(pModule, pDescription, false);
        }

        public static bool ValidateAccess(string pModule, string pDescription, bool restrictedAccess)
        {
            QueryParams queryparams = new QueryParams();
            queryparams.AddReplaceParam("MODULO", ModulePrefix + pModule);
            if (Helpers.ObjToInt64(bll.GetSingleValue("MODULEEXISTS", queryparams, "General")) == 0)
            {
                if (!CreateModules)
                {
                    return true;
                }
                queryparams.AddReplaceParam("PADRE", SolutionModule);
                queryparams.AddReplaceParam("DESCRIPCION", pDescription);
                bll.ExecuteSql("InsertModule", queryparams, "General");
            }
            // Access is checked through usuario, so a pending Supervisor value is used here once
            // and then cleared.
            if (!GetAccess(ModulePrefix + pModule))
            {
                // Without restrictedAccess, a password prompt lets someone else authorise the
                // action; the result depends only on the dialog's DialogResult. A non-empty
                // password also stores the "seguridad" lookup result in Sup, or an empty string
                // when that is null.
                if (!restrictedAccess)
                {
                    using (frmPassword pwd = new frmPassword())
                    {
                        pwd.Init(new object[] { ModulePrefix + pModule, pDescription });
                        pwd.ShowDialog();
                        if ((pwd.textEdit1.Text != "") && (pwd.textEdit1.Text != null))
                        {
                            queryparams = new QueryParams();
                            queryparams.AddReplaceParam("PASSWORD", pwd.textEdit1.Text);
                            Sup = Helpers.Nvl(bll.GetSingleValue("seguridad", queryparams, "General"), "").ToString();
                        }
                        if (pwd.DialogResult == DialogResult.OK)
                        {
                            return true;
                        }
                        return false;
                    }
                }
                // In restricted mode no prompt is offered: the message is shown translated and
                // access is refused.
                ShowMessage("El usuario no tiene acceso a esta opción", pDescription, true);
                return false;
            }
            return true;
        }

        public static bool GetAccess(string pModule)
        {
            return GetAccess(pModule, usuario);
        }

        /// <summary>
        /// Access means the USERINMODULE query returns a non-zero count; null or zero both mean no
        /// access.
        /// </summary>
        public static bool GetAccess(string pModule, string pUserId)
        {
            QueryParams queryparams = new QueryParams();
            queryparams.AddReplaceParam("USUARIO", pUserId);
            queryparams.AddReplaceParam("MODULO", pModule);
            if (Helpers.ObjToInt64(bll.GetSingleValue("USERINMODULE", queryparams, "General")) == 0)
            {
                return false;
            }
            return true;
        }

        public static bool GetAccessByPassword(string pModule, string pPassword)
        {
            QueryParams queryparams = new QueryParams();
            queryparams.AddReplaceParam("PASSWORD", pPassword);
            queryparams.AddReplaceParam("MODULO", pModule);
            if (Helpers.ObjToInt64(bll.GetSingleValue("USERINMODULEBYPWD", queryparams, "General",true)) == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows an information box with only an accept button on the single shared dialog,
        /// blocking until it closes. Title, message and button text are set before the optional
        /// translation, so the untranslated text is what gets translated.
        /// </summary>
        public static void ShowMessage(string Message, string Title, bool traducir)
        {
            if (messageBoxForm == null)
            {
                messageBoxForm = new dlgMessageBox();
            }
            messageBoxForm.Title.Text = Title;
            messageBoxForm.Message.Text = Message;
            messageBoxForm.btnAceptar.Text = "[F12]                                                                  &Aceptar";
            if (traducir)
            {
                messageBoxForm.Title.Text = TraducirPalabra(Title);
                messageBoxForm.Message.Text = TraducirPalabra(Message);
                messageBoxForm.btnAceptar.Text = TraducirPalabra(messageBoxForm.btnAceptar.Text);
            }
            // The shared dialog keeps its last result, so it is reset before each showing.
            messageBoxForm.DialogResult = DialogResult.None;
            Form form = Form.ActiveForm;
            // Failures while setting Parent are ignored; the dialog is still shown.
            try
            {
                messageBoxForm.Parent = messageBoxForm.FindForm();
            }
            catch
            {
            }
            messageBoxForm.btnCancelar.Visible = false;
            try
            {
                // The active form is used as owner when possible; if that fails, the dialog is
                // shown without an owner.
                messageBoxForm.ShowDialog(form);
            }
            catch
            {
                messageBoxForm.ShowDialog();
            }
        }

        /// <summary>
        /// Two-button version that returns the user's choice. yesNo only picks the button captions
        /// (Si/No instead of Aceptar/Cancelar); the returned DialogResult comes from the dialog's
        /// buttons either way. All four captions are translated before the choice, when traducir is
        /// set.
        /// </summary>
        public static DialogResult ShowMessage(string Message, string Title, bool traducir, bool yesNo)
        {
            string AceptarMessage = "[F12]                                                                  &Si";
            string CancelarMessage = "[Esc]                                                                  &No";
            string AceptarMessage1 = "[F12]                                                                  &Aceptar";
            string CancelarMessage1 = "[Esc]                                                                  &Cancelar";
            if (messageBoxForm == null)
            {
                messageBoxForm = new dlgMessageBox();
            }
            messageBoxForm.Title.Text = Title;
            messageBoxForm.Message.Text = Message;
            if (traducir)
            {
                messageBoxForm.Title.Text = TraducirPalabra(Title);
                messageBoxForm.Message.Text = TraducirPalabra(Message);
                AceptarMessage = TraducirPalabra(AceptarMessage);
                CancelarMessage = TraducirPalabra(CancelarMessage);
                AceptarMessage1 = TraducirPalabra(AceptarMessage1);
                CancelarMessage1 = TraducirPalabra(CancelarMessage1);
            }
            if (yesNo)
            {
                messageBoxForm.btnAceptar.Text = AceptarMessage;
                messageBoxForm.btnCancelar.Text = CancelarMessage;
            }
            else
            {
                messageBoxForm.btnAceptar.Text = AceptarMessage1;
                messageBoxForm.btnCancelar.Text = CancelarMessage1;
            }
            messageBoxForm.DialogResult = DialogResult.None;
            Form form = Form.ActiveForm;
            try
            {
                messageBoxForm.Parent = form;
            }
            catch
            {
            }
            // Re-shows the cancel button, which the one-button ShowMessage hides on the same
            // shared dialog.
            messageBoxForm.btnCancelar.Visible = true;
            try
            {
                messageBoxForm.ShowDialog(form);
            }
            catch
            {
                messageBoxForm.ShowDialog();
            }
            return messageBoxForm.DialogResult;
        }

        /// <summary>
        /// Reads one named parameter through the GetParam query; the raw object is returned without
        /// conversion.
        /// </summary>
        public static object GetParam(string paramName)
        {
            QueryParams queryparams = new QueryParams();
            queryparams.AddReplaceParam("Param", paramName);
            return bll.GetSingleValue("GetParam", queryparams, "General");
        }

        public static void SetParam(string paramName, string pValue)
        {
            QueryParams queryparams = new QueryParams();
            queryparams.AddReplaceParam("Param", paramName);
            queryparams.AddReplaceParam("Value", pValue);
            bll.ExecuteSql("SetParam", queryparams, "General");
        }

        /// <summary>
        /// Alias that forwards to GetSecuence, so both names return the same next value of the
        /// named sequence.
        /// </summary>
        public static object GetSequence(string pSequence)
        {
            return GetSecuence(pSequence);
        }

        public static object GetSecuence(string pSequence)
        {
            QueryParams queryparams = new QueryParams();
            queryparams.AddReplaceParam("SECUENCIA", pSequence);
            return bll.GetSingleValue("SECUENCIA", queryparams, "General");
        }

        /// <summary>
        /// Depends on the query returning a value; a null result makes ToString throw
        /// NullReferenceException.
        /// </summary>
        public static string GetCurrencySymbol(string moneda)
        {
            QueryParams queryparams = new QueryParams();
            queryparams.AddReplaceParam("MONEDA", moneda);
            return bll.GetSingleValue("SimboloMoneda", queryparams, "General").ToString();
        }

        public static string GetMeaning(string domain, string valor)
        {
            QueryParams queryparams = new QueryParams();
            queryparams.AddReplaceParam("DOMAIN", domain);
            queryparams.AddReplaceParam("VALUE", valor);
            return bll.GetSingleValue("Significado", queryparams, "General").ToString();
        }

        /// <summary>
        /// Handler for business-layer errors: rows of type "MESSAGES" are shown at once, while
        /// "ERROR" rows are joined, each followed by "\n", into one exception. Example: error rows
        /// "A" and "B" give an exception message "A\nB\n". Rows of any other type are ignored.
        /// </summary>
        public static void bll_OnBllError(RallaTor.Model.Errors errors)
        {
            string message = null;
            foreach (RallaTor.Model.Errors.BLLErrorsRow row in errors.BLLErrors.Rows)
            {
                if (row.ErrorType == "ERROR")
                {
                    message = message + row.Message + "\n";
                }
                else if (row.ErrorType == "MESSAGES")
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(MainForm, row.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            if (message != null)
            {
                // The error table is cleared before throwing so that these rows are not reported
                // again by a later error event.
                errors.BLLErrors.Clear();
                throw new Exception(message);
            }
        }

        public static void RunProcedure(string pProcedureName, string pModule, string pTitle)
        {
            RunProcedure(pProcedureName, pModule, pTitle, null);
        }

        /// <summary>
        /// Runs the procedure only after ValidateAccess succeeds, using the procedure name as the
        /// module name; when access is denied nothing runs and no error is raised.
        /// </summary>
        public static void RunProcedure(string pProcedureName, string pModule, string pTitle, QueryParams pQueryParams)
        {
            Cursor current = Cursor.Current;
            if (ValidateAccess(pProcedureName, pTitle))
            {
                Cursor.Current = Cursors.WaitCursor;
                try { bll.ExecuteSql(pProcedureName, pQueryParams, pModule); }
                finally { Cursor.Current = current; }
            }
        }

        /// <summary>
        /// Reads the LineasDocumento value from a current-user registry key; a missing key or value
        /// gives an empty string.
        /// </summary>
        public static string GetLineasDocumento()
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Telbefen\POS Retail 8.0.0", true))
            {
                return key == null ? "" : key.GetValue("LineasDocumento", "").ToString();
            }
        }

        public static bool ValidateLicence()
        {
            return true;
        }

        /// <summary>
        /// Each TraducirForm overload builds a new Idioma from CApp.idioma at call time, so a
        /// language change takes effect on the next call.
        /// </summary>
        public static void TraducirForm(Form form)
        {
            Idioma idioma = new Idioma(CApp.idioma);
            idioma.Traducir(form);
        }

        public static void TraducirForm(UserControl form)
        {
            Idioma idioma = new Idioma(CApp.idioma);
            idioma.Traducir(form);
        }

        public static void TraducirForm(LLToolbar form)
        {
            Idioma idioma = new Idioma(CApp.idioma);
            idioma.Traducir(form);
        }

        public static void TraducirForm(UserControl form, LLToolbar toolbar)
        {
            Idioma idioma = new Idioma(CApp.idioma);
            idioma.Traducir(form, toolbar);
        }

        public static void TraducirForm(Form form, LLToolbar toolbar)
        {
            Idioma idioma = new Idioma(CApp.idioma);
            idioma.Traducir(form, toolbar);
        }

        public static void TraducirForm(Form form, DevExpress.XtraBars.BarManager manager)
        {
            Idioma idioma = new Idioma(CApp.idioma);
            idioma.Traducir(form, manager);
        }

        /// <summary>
        /// Also builds a new Idioma on every call; ShowMessage uses it several times per dialog.
        /// </summary>
        public static string TraducirPalabra(string palabra)
        {
            Idioma idioma = new Idioma(CApp.idioma);
            return idioma.traduccion(palabra);
        }
    }

    /// <summary>
    /// Handler for UI-thread exceptions: it logs the error and reports it, and exits the
    /// application if the report cannot be shown.
    /// </summary>
    public class CustomExceptionHandler
    {
        public void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
        {
            DialogResult result = DialogResult.Cancel;
            try
            {
                result = this.ShowThreadExceptionDialog(t.Exception);
            }
            catch
            {
                // Fallback when the normal report itself threw: log, show a plain message, then
                // exit in finally even if logging or the message fails.
                try
                {
                    CApp.EventLog.WriteLog(t.Exception);
                    DevExpress.XtraEditors.XtraMessageBox.Show("Ocurrió un Error en la Aplicación: \r\n" + t.Exception.Message + "\r\nRepórtelo a su Departamento de Soporte", "Advertencia", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                finally
                {
                    Application.Exit();
                }
            }
            if (result == DialogResult.Abort)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Logs the exception, then reports it. Messages containing the Oracle user error ORA-20000
        /// are treated as business warnings: the text after the 11-character "ORA-20000: " prefix
        /// is shown translated, up to the next "ORA-" marker. Example: "ORA-20000: Stock
        /// bajo\nORA-06512..." has the next marker at index 22, so Substring(11, 10) gives "Stock
        /// bajo", which also drops the newline before the marker.
        /// </summary>
        private DialogResult ShowThreadExceptionDialog(Exception e)
        {
            CApp.EventLog.WriteLog(e);
            if (e.Message.IndexOf("ORA-20000") >= 0)
            {
                int fin = e.Message.IndexOf("ORA-", 11);
                CApp.ShowMessage(fin < 0 ? e.Message.Substring(11).TrimEnd() : e.Message.Substring(11, fin - 12), "Advertencia", true);
                return DialogResult.OK;
            }
            // Any other exception gets a generic OK-only box asking the user to report it; its
            // result is returned to OnThreadException.
            return DevExpress.XtraEditors.XtraMessageBox.Show("Ocurrió un Error en la Aplicación: \r\n" + e.Message + "\r\nRepórtelo a su Departamento de Soporte", "Advertencia", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
