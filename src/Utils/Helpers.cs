using System;

namespace RallaTor.Utils
{
	public static class Helpers
	{
		/// <summary>Texto del valor; "" para null y DBNull.</summary>
		public static string ObjToStr(object value)
		{
			return Nvl(value, "").ToString();
		}

		/// <summary>Valor como entero; 0 para null y DBNull.</summary>
		public static long ObjToInt64(object value)
		{
			return Convert.ToInt64(Nvl(value, 0L));
		}

		/// <summary>El valor, o el de reemplazo cuando es null o DBNull.</summary>
		public static object Nvl(object value, object replacement)
		{
			return value == null || value == DBNull.Value ? replacement : value;
		}
	}
}
