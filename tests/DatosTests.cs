/*
 * Runs CApp, CAppP, Idioma and a frmToolbarBase subclass against the database that Entorno.Iniciar
 * sets up. Results are checked either through CApp itself or through direct SQL run by the Sql
 * helper. The tests cover module access and creation, parameters, a registry value, sequences,
 * currency and meanings, error messages, procedures, phrase translation and export, page size, and
 * paged queries with filters and saving.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Windows.Forms;
using RallaTor.GUI;
using RallaTor.GUI.FormBases;
using RallaTor.Utils;
using Xunit;

/// <summary>La capa de datos a través de CApp e Idioma, sobre una base nueva por prueba.</summary>
public class DatosTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so this setup runs before each one.
	/// </summary>
	public DatosTests() { Entorno.Iniciar(); }

	/// <summary>
	/// Runs one statement on its own connection, outside CApp, and returns the first column of the
	/// first row; integer results come back as long, hence 0L and 1L in the asserts.
	/// </summary>
	static object Sql(string sql)
	{
		OracleConnection cnn = new OracleConnection(CApp.bll.ConnectionString);
		cnn.Open();
		try { return new OracleCommand(sql, cnn).ExecuteScalar(); }
		finally { cnn.Close(); }
	}

	class FormaPrueba : frmToolbarBase
	{
		public int Pagina(string modulo)
		{
			ModuleName = modulo;
			// Setting 1 first means the value read back must have been set by SetPageSize.
			dbToolbar.PageSize = 1;
			SetPageSize();
			return dbToolbar.PageSize;
		}
	}

	[Fact]
	public void AccesoAModulos()
	{
		Assert.True(CApp.ValidateAccess("Ventas", "Ventas"));
		Assert.False(CApp.GetAccess("POS.Reportes"));
		Assert.True(CApp.GetAccessByPassword("POS.Reportes", "super"));
		Assert.False(CApp.GetAccessByPassword("POS.Reportes", "cajero"));
	}

	[Fact]
	public void ModuloNoRegistradoSinCrearlo()
	{
		Assert.True(CApp.ValidateAccess("Nuevo", "Nuevo"));
		Assert.Equal(0L, Sql("select count(*) from sfa_modulos where modulo = 'POS.Nuevo'"));
	}

	[Fact]
	public void ModuloNoRegistradoSeCreaBajoLaSolucion()
	{
		Sql("insert into sfa_usuario_modulo values ('CAJERO', 'POS.Caja')");
		CApp.CreateModules = true;
		CApp.SolutionModule = "POS";
		Assert.True(CApp.ValidateAccess("Caja", "Caja del día"));
		// The new module is stored with parent POS and the description passed to ValidateAccess.
		Assert.Equal("POS|Caja del día", Sql("select padre || '|' || descripcion from sfa_modulos where modulo = 'POS.Caja'"));
	}

	[Fact]
	public void ParametroSeInsertaYSeActualiza()
	{
		Assert.Null(CApp.GetParam("IVA"));
		CApp.SetParam("IVA", "12");
		// The second call must update the existing row rather than add another.
		CApp.SetParam("IVA", "15");
		Assert.Equal("15", CApp.GetParam("IVA"));
	}

	[Fact]
	public void LineasDocumentoDelRegistroOVacioSinLaClave()
	{
		// false means no exception if the key is missing; without the key the result is an empty
		// string.
		Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Telbefen\POS Retail 8.0.0", false);
		Assert.Equal("", CAppP.GetLineasDocumento());
		using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Telbefen\POS Retail 8.0.0"))
			key.SetValue("LineasDocumento", "40");
		Assert.Equal("40", CAppP.GetLineasDocumento());
		Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Telbefen\POS Retail 8.0.0");
	}

	[Fact]
	public void SecuenciaAvanzaEnCadaLlamada()
	{
		Assert.Equal(1L, CApp.GetSequence("sfa_s_diccionario"));
		// Both spellings advance the same sequence: 1, then 2.
		Assert.Equal(2L, CApp.GetSecuence("sfa_s_diccionario"));
	}

	[Fact]
	public void MonedaYSignificado()
	{
		Assert.Equal("$", CApp.GetCurrencySymbol("USD"));
		Assert.Equal("Inactivo", CApp.GetMeaning("ESTADO", "I"));
	}

	[Fact]
	public void ErrorDeLaBaseLlegaComoExcepcion()
	{
		Sql("drop table sfa_usuario_modulo");
		Exception e = Assert.Throws<Exception>(() => CApp.GetAccess("POS.Ventas"));
		Assert.Contains("no such table: sfa_usuario_modulo", e.Message);
		e = Assert.Throws<Exception>(() => CApp.GetAccessByPassword("POS.Ventas", "secreto"));
		Assert.Contains("no such table", e.Message);
		// The password passed in must not appear in the error message.
		Assert.DoesNotContain("secreto", e.Message);
	}

	[Fact]
	public void RunProcedureEjecutaLaConsulta()
	{
		Cursor antes = Cursor.Current;
		QueryParams qp = new QueryParams();
		qp.AddReplaceParam("ESTADO", "CERRADA");
		CApp.RunProcedure("CerrarCaja", "Prueba", "Cerrar caja", qp);
		Assert.Equal("CERRADA", CApp.GetParam("CAJA"));
		// RunProcedure must leave the mouse cursor as it found it.
		Assert.Equal(antes, Cursor.Current);
	}

	[Fact]
	public void FraseNuevaSeRegistraPorIdioma()
	{
		Assert.Equal("Hola mundo", new Idioma("English").traduccion("Hola mundo"));
		Assert.Equal("Hola mundo", new Idioma("Español").traduccion("Hola mundo"));
		new Idioma("English").traduccion("Hola mundo");
		// The phrase is stored once, with id 1, and has one translation row per language, EN and
		// ES; the third call adds nothing.
		Assert.Equal(1L, Sql("select count(*) from sfa_frases where frase = 'Hola mundo' and id = 1"));
		Assert.Equal("EN,ES", Sql("select group_concat(idioma) from (select idioma from sfa_traducciones where id = 1 order by idioma)"));
	}

	[Fact]
	public void ExportarXMLPorLetraYEspecial()
	{
		Idioma idioma = new Idioma("English");
		foreach (string frase in new[] { "hola", "Ñandú", "Nada", "¿Qué tal?", "Adiós" })
			idioma.traduccion(frase);
		// Only ids below 5 get an uppercased translation, so Adiós, registered fifth, stays
		// untranslated and table A is empty.
		Sql("update sfa_traducciones set traduccion = upper((select frase from sfa_frases f where f.id = sfa_traducciones.id)) where id < 5");
		DataSet ds = idioma.exportarXML("EN");
		// One table per letter A to Z plus Ñ and Especial: 26 + 2 = 28.
		Assert.Equal(28, ds.Tables.Count);
		Assert.Equal("HOLA", ds.Tables["H"].Rows[0]["traduccion"]);
		Assert.Equal("Ñandú", ds.Tables["Ñ"].Rows[0]["frase"]);
		Assert.Equal("Nada", ds.Tables["N"].Rows[0]["frase"]);
		Assert.Equal("¿Qué tal?", ds.Tables["Especial"].Rows[0]["frase"]);
		Assert.Equal(0, ds.Tables["A"].Rows.Count);
		// Only EN translations were set, so the ES export has no row under H.
		Assert.Empty(idioma.exportarXML("ES").Tables["H"].Rows);
	}

	[Fact]
	public void TamanoDePagina()
	{
		FormaPrueba f = new FormaPrueba();
		Assert.Equal(50, f.Pagina("Ventas"));
		Assert.Equal(20, f.Pagina("Caja"));
		CApp.SetParam("TPPP", "30");
		// The TPPP parameter raises Caja's page size from 20 to 30.
		Assert.Equal(30, f.Pagina("Caja"));
		f.Dispose();
	}

	static int Filas(QueryParams qp)
	{
		return CApp.bll.GetPage("Dominios", qp, "Prueba", 1, 10).Tables["Dominios"].Rows.Count;
	}

	[Fact]
	public void EtiquetaDeDetalle()
	{
		QueryParams qp = new QueryParams();
		// Two domain rows unfiltered; each detail condition is ANDed, so valor = 'A' keeps one row
		// and adding significado = 'Inactivo' keeps none.
		Assert.Equal(2, Filas(qp));
		qp.AddRecursiveConditionParam(QueryParams.PredefinedTags.DetailRelationTag, "AND", "valor", "=", "'A'");
		Assert.Equal(1, Filas(qp));
		qp.AddRecursiveConditionParam(QueryParams.PredefinedTags.DetailRelationTag, "AND", "significado", "=", "'Inactivo'");
		Assert.Equal(0, Filas(qp));
	}

	[Fact]
	public void PaginaConClaveYGuardado()
	{
		// Page 2 with size 1 holds the second row, valor I; the key has two columns.
		DataTable t = CApp.bll.GetPage("Dominios", null, "Prueba", 2, 1).Tables["Dominios"];
		Assert.Equal("I", t.Rows[0]["valor"]);
		Assert.Equal(2, t.PrimaryKey.Length);
		t.Rows[0]["significado"] = "Baja";
		t.Rows.Add("ESTADO", "B", "Bloqueado");
		CApp.bll.SaveTable(t, "Dominios", null, "Prueba");
		// SaveTable accepts the changes, so none remain; the database then holds Bloqueado for B
		// and Baja for I, in valor order.
		Assert.Null(t.GetChanges());
		Assert.Equal("Bloqueado,Baja", Sql("select group_concat(significado) from (select significado from sfa_dominios where valor <> 'A' order by valor)"));
	}
}
