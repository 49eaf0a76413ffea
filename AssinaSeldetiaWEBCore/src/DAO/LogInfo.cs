/*
 * Plain data holder for one log entry, filled by Log.ObterListaDeLogs or built by callers for
 * Log.Incluir.
 */
using System;

namespace AssinaSeldetiaWEBCore.DAO
{
	public class LogInfo
	{
		public LogInfo() {}

		/// <summary>
		/// Assigns every field, including tipo, which the log reader never sets.
		/// </summary>
		public LogInfo(int sequencia, int id, DateTime data, 
							 string certificado, string arquivo, string tipo, string erro)
		{
			_sequencia = sequencia;
			_id = id;
			_data = data;
			_certificado = certificado;
			_arquivo = arquivo;
			_tipo = tipo;
			_erro = erro;
		}

		private int _sequencia;
		private int _id;
		private DateTime _data;
		/// <summary>
		/// String fields start as empty text, so an object from the parameterless constructor
		/// reports no null strings until a caller assigns one.
		/// </summary>
		private string _certificado = "";
		private string _arquivo = "";
		private string _tipo = "";
		private string _erro = "";

		public int Sequencia
		{
			get { return _sequencia; }
			set { _sequencia = value; }
		}
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}
		public DateTime Data
		{
			get { return _data; }
			set { _data = value; }
		}
		public string Certificado
		{
			get { return _certificado; }
			set { _certificado = value; }
		}
		public string Arquivo
		{
			get { return _arquivo; }
			set { _arquivo = value; }
		}
		public string Tipo
		{
			get { return _tipo; }
			set { _tipo = value; }
		}
		public string Erro
		{
			get { return _erro; }
			set { _erro = value; }
		}
	}
}
