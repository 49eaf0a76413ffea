/*
 * Writes and queries entries of the SQLite log table through SQLiteHelper, converting rows into
 * LogInfo objects with Conversor. Incluir stores one entry for a user id with certificate, file,
 * type and error text. ObterListaDeLogs returns that user's entries of one type within a date
 * range, oldest first. Instances carry no state, so one object can serve any number of calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Data;
using AssinaSeldetiaWEBCore.Util;

namespace AssinaSeldetiaWEBCore.DAO
{
	public class Log
	{
		#region SQL

		/// <summary>
		/// The select does not read the tipo column, so Tipo on returned LogInfo objects keeps its
		/// default empty string even though rows are filtered by it.
		/// </summary>
		private const string SELECT_LOG_TIPO = "SELECT sequencia, id, data, certificado, arquivo, erro "
																	+ "FROM log WHERE id=@id and tipo=@tipo and data between @dataInicio and @dataFim ORDER BY data";

		/// <summary>
		/// sequencia and data are not supplied by this insert, so whatever values they hold come
		/// from the table itself.
		/// </summary>
		private const string SQL_INSERT_LOG = "INSERT INTO Log (id, certificado, arquivo, tipo, erro) "
																	+ "VALUES (@id, @certificado, @arquivo, @tipo, @erro)";

		private const string SQL_DELETE_LOG = "DELETE LOG WHERE id=@id"; 

		#endregion

		#region Parametros SQL

		protected const string PARM_SEQUENCIA = "@sequencia";
		protected const string PARM_ID = "@id";
		protected const string PARM_DATA = "@data";
		protected const string PARM_CERTIFICADO = "@certificado";
		protected const string PARM_ARQUIVO = "@arquivo";
		protected const string PARM_TIPO = "@tipo";
		protected const string PARM_ERRO = "@erro";
		protected const string PARM_DATA_INICIO = "@dataInicio";
		protected const string PARM_DATA_FIM = "@dataFim";

		#endregion

		#region Insert/Update/Delete Login

		public void Incluir(LogInfo loginfo)
		{
			SQLiteParameter[] parametros = null;

			parametros = new SQLiteParameter[] {
        new SQLiteParameter(PARM_ID, DbType.Int32),
        new SQLiteParameter(PARM_CERTIFICADO, DbType.String),
        new SQLiteParameter(PARM_ARQUIVO, DbType.String),
        new SQLiteParameter(PARM_TIPO, DbType.String),
        new SQLiteParameter(PARM_ERRO, DbType.String)
      };

			parametros[0].Value = loginfo.Id;
			parametros[1].Value = loginfo.Certificado;
			parametros[2].Value = loginfo.Arquivo;
			parametros[3].Value = loginfo.Tipo;
			parametros[4].Value = loginfo.Erro;

			try
			{
				SQLiteHelper.ExecuteNonQuery(SQLiteHelper.CONN_STRING, CommandType.Text, SQL_INSERT_LOG, parametros);
			}
			catch 
			{
				// A bare throw rethrows with the original stack intact.
				throw;
			}
		}

		#endregion Insert/Update/Delete

		public void ExcluirLog(int id)
		{ }
		
		/// <summary>
		/// The date filter uses between, which includes both end points; with no matching rows the
		/// returned list is empty.
		/// </summary>
		public List<LogInfo> ObterListaDeLogs(int idusuario, string tipo, DateTime dataInicio, DateTime dataFim)
		{
			List<LogInfo> logs = new List<LogInfo>();
			LogInfo log = null;

      SQLiteParameter[] parametros = {  new SQLiteParameter(PARM_ID, DbType.Int32),
                                        new SQLiteParameter(PARM_TIPO, DbType.String, 4),
                                        new SQLiteParameter(PARM_DATA_INICIO, DbType.Date),
                                        new SQLiteParameter(PARM_DATA_FIM, DbType.Date)
      
      };

      parametros[0].Value = idusuario;
      parametros[1].Value = tipo;
      parametros[2].Value = dataInicio;
      parametros[3].Value = dataFim;

      

			try
			{
				using (SQLiteDataReader objReader = SQLiteHelper.ExecuteReader(SQLiteHelper.CONN_STRING, CommandType.Text, SELECT_LOG_TIPO, parametros))
				{
					while (objReader.Read())
					{
						log = new LogInfo();
						log.Sequencia = Conversor.ConverterParaInteiro(objReader["sequencia"]);
						log.Id = Conversor.ConverterParaInteiro(objReader["id"]);
						// data is handed to Conversor as text, while the integer columns above are
						// passed as raw column values.
						log.Data = Conversor.ConverterParaData(objReader["data"].ToString());
						log.Certificado = Conversor.ConverterParaString(objReader["certificado"].ToString());
						log.Arquivo = Conversor.ConverterParaString(objReader["arquivo"].ToString());
						log.Erro = Conversor.ConverterParaString(objReader["erro"].ToString());

						logs.Add(log);
					}
					objReader.Close();
				}

				return logs;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
}
