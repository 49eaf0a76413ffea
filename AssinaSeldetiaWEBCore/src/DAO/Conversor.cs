using System;
using System.Globalization;

namespace AssinaSeldetiaWEBCore.DAO
{
	/// <summary>
	/// Turns the values read from the database, or the texts of the list, into typed values.
	/// DBNull and null give 0, "" and false.
	/// </summary>
	public static class Conversor
	{
		private static readonly string[] FORMATOS_DATA = { "dd/MM/yyyy", "dd/MM/yyyy HH:mm:ss", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd" };

		public static DateTime ConverterParaData(string valor)
		{
			return DateTime.ParseExact(valor.Trim(), FORMATOS_DATA, CultureInfo.InvariantCulture, DateTimeStyles.None);
		}

		public static int ConverterParaInteiro(object valor)
		{
			if (valor == null || valor == DBNull.Value || valor.ToString().Trim() == "") return 0;
			return Convert.ToInt32(valor, CultureInfo.InvariantCulture);
		}

		public static string ConverterParaString(object valor)
		{
			if (valor == null || valor == DBNull.Value) return "";
			return valor.ToString();
		}

		public static bool ConverterParaBoolean(object valor)
		{
			if (valor == null || valor == DBNull.Value) return false;
			string texto = valor.ToString().Trim();
			return texto == "1" || texto.Equals("true", StringComparison.OrdinalIgnoreCase);
		}
	}
}
