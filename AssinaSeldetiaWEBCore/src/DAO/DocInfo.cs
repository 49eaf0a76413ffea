/*
 * Two plain data classes for documents. DocInfo carries one row of the doc table between Doc's SQL
 * parameters and its reader loops. DocumentoDTO groups a document's identity, title, date, format,
 * text and url under different field names. Neither class validates or converts anything: each
 * property reads and writes its backing field directly, with Url's getter the only one containing
 * a check.
 */
using System;

namespace AssinaSeldetiaWEBCore.DAO
{
	/// <summary>
	/// Its fields do not line up one-to-one with DocInfo: it has texto and tipoFormato but no
	/// situacao or mostracabrodape.
	/// </summary>
	public class DocumentoDTO
	{
		private long _idDocumento;
		private string _cliente;
		private string _codigoDocumento;
		private string _codigoServico;
		private string _titulo;
		private DateTime _dataInclusao;
		private string _tipoFormato;
		private string _texto;
		private string _url;
		
		public long IdDocumento { get { return _idDocumento; } set { _idDocumento = value; } }
		public string Cliente { get { return _cliente; } set { _cliente = value; } }
		public string CodigoDocumento { get { return _codigoDocumento; } set { _codigoDocumento = value; } }
		public string CodigoServico { get { return _codigoServico; } set { _codigoServico = value; } }
		public string Titulo { get { return _titulo; } set { _titulo = value; } }
		public DateTime DataInclusao { get { return _dataInclusao; } set { _dataInclusao = value; } }
		public string TipoFormato { get { return _tipoFormato; } set { _tipoFormato = value; } }
		public string Texto { get { return _texto; } set { _texto = value; } }
		public string Url { get { return _url; } set { _url = value; } }

	}

	public class DocInfo
	{ 
		#region Construtor
	
		public DocInfo() { }

		#endregion Construtor

		#region Globals

		private string _cliente;
		private long _iddoc;
		private string _servico;
		private string _documento;
		private string _titulo;
		private DateTime _data_inclusao;
		private string _situacao;
		private string _url;
		private string _formatacao;
		private string _mostracabrodape;

		#endregion Globals

		#region Properties
	public string Cliente
		{
			get { return _cliente; }
			set { _cliente = value; }
		}

		public long IdDoc
		{
			get { return _iddoc; }
			set { _iddoc = value; }
		}

		public string Servico
		{
			get { return _servico; }
			set { _servico = value; }
		}
		public string Documento
		{
			get { return _documento; }
			set { _documento = value; }
		}

		public string Titulo
		{
			get { return _titulo; }
			set { _titulo = value; }
		}

		public DateTime Data_inclusao
		{
			get { return _data_inclusao; }
			set { _data_inclusao = value; }
		}

		/// <summary>
		/// Doc's queries treat 'N' as the state GetDocumento finds and 'L' as the state the full
		/// listing hides.
		/// </summary>
		public string Situacao
		{
			get { return _situacao; }
			set { _situacao = value; }
		}
		/// <summary>
		/// The getter returns the stored string unchanged, including null when never set; rows read
		/// by Doc arrive as "" rather than null.
		/// </summary>
		public string Url
		{
			get 
			{
				if (_url == string.Empty)
					return "";
				else
					return _url;
			}
			set { _url = value; }
		}

		public string Formatacao
		{
			get { return _formatacao; }
			set { _formatacao = value; }
		}

		public string MostraCabRodape
		{
			get { return _mostracabrodape; }
			set { _mostracabrodape = value; }
		}
		#endregion Properties
	}
}
