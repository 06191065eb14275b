/*
 * A DataSet with a single BLLErrors table of ErrorType and Message columns. BLLServer fills it
 * with rows such as ("ERROR", message) before raising OnBllError.
 */
using System.Data;

namespace RallaTor.Model
{
	/// <summary>
	/// DataSet tipado de los errores y mensajes que el BLL entrega por OnBllError.
	/// </summary>
	public class Errors : DataSet
	{
		public Errors()
		{
			BLLErrors = new BLLErrorsDataTable();
			Tables.Add(BLLErrors);
		}

		public BLLErrorsDataTable BLLErrors { get; private set; }

		public class BLLErrorsDataTable : DataTable
		{
			public BLLErrorsDataTable() : base("BLLErrors")
			{
				Columns.Add("ErrorType");
				Columns.Add("Message");
			}

			/// <summary>
			/// Both overrides make NewRow and Rows.Add build BLLErrorsRow, so each row can be cast
			/// to read its typed properties.
			/// </summary>
			protected override System.Type GetRowType() { return typeof(BLLErrorsRow); }

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BLLErrorsRow(builder); }
		}

		public class BLLErrorsRow : DataRow
		{
			internal BLLErrorsRow(DataRowBuilder builder) : base(builder) { }

			/// <summary>
			/// A DBNull cell makes this cast throw InvalidCastException.
			/// </summary>
			public string ErrorType { get { return (string)this["ErrorType"]; } }

			public string Message { get { return (string)this["Message"]; } }
		}
	}
}
