/*
 * Stores and reads document records in the SQLite doc table through SQLiteHelper, mapping each row
 * to and from DocInfo. A caller first asks ExisteDocumentoMesmaDataInclusao whether a client's
 * document is new, newer than the stored copy, or unchanged. It then passes that TipoAcao to
 * AtualizaDocumento, which dispatches to Incluir or Alterar. Each method builds its own parameters
 * and command against SQLiteHelper.CONN_STRING, and the class keeps no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data;
using Google.Apis.Urlshortener.v1.Data;
using AssinaSeldetiaWEBCore.Util;

namespace AssinaSeldetiaWEBCore.DAO
{
	public class Doc
	{
		/// <summary>
		/// Decision produced by ExisteDocumentoMesmaDataInclusao: INCLUI inserts, ALTERA updates,
		/// and CONTINUA means the stored row is current, so AtualizaDocumento does nothing.
		/// </summary>
		public enum TipoAcao { INCLUI, ALTERA, CONTINUA }

		#region SQL
		
		/// <summary>
		/// Lists every document except those with situacao 'L', grouped by client and then by
		/// ascending iddoc.
		/// </summary>
		private const string SQL_SELECT_DOCS = "SELECT cliente, iddoc, servico, documento, titulo, data_inclusao, situacao, url, formatacao, mostracabrodape "
																			+ "FROM doc WHERE situacao <> 'L' ORDER BY cliente, iddoc ASC";
		
		/// <summary>
		/// Matches only rows still in situacao 'N', so a document in any other state is invisible
		/// to GetDocumento.
		/// </summary>
		private const string SQL_SELECT_DOCS_SITUACAO_N = "SELECT cliente, iddoc, servico, documento, titulo, data_inclusao, situacao, url, formatacao, mostracabrodape "
																			+ "FROM doc WHERE cliente=@cliente AND documento=@documento and situacao='N'"; 
		/// <summary>
		/// BETWEEN includes both end dates; unlike the other selects this one also reads numguia
		/// and orders by it.
		/// </summary>
		private const string SQL_SELECT_DOCS_DATA = "SELECT cliente, numguia, iddoc, servico, documento, titulo, data_inclusao, situacao, url, formatacao, mostracabrodape "
																			+ "FROM doc WHERE data_inclusao BETWEEN @data_inicio and @data_fim  ORDER BY numguia ASC"; 
		private const string SQL_SELECT_DOCS_DATAINCL = "SELECT data_inclusao FROM doc WHERE cliente=@cliente AND documento=@documento";
		private const string SQL_INSERT_DOCS = "INSERT INTO doc (cliente, iddoc, servico, documento, titulo, data_inclusao, situacao, url, formatacao, mostracabrodape) "
																			+ "VALUES (@cliente, @iddoc, @servico, @documento, @titulo, @data_inclusao, @situacao, @url, @formatacao, @mostracabrodape)";
		/// <summary>
		/// Keyed by cliente and iddoc together and changes only date, situacao and url; servico,
		/// documento, titulo, formatacao and mostracabrodape keep their inserted values.
		/// </summary>
		private const string SQL_UPDATE_DOCS = "UPDATE doc SET data_inclusao=@data_inclusao, situacao=@situacao, url=@url WHERE cliente=@cliente and iddoc=@iddoc";
		/// <summary>
		/// No WHERE clause: removes every row of doc.
		/// </summary>
		private const string SQL_EXCLUI_DOCS = "DELETE FROM doc";
		/// <summary>
		/// Keyed by iddoc alone, so it touches that id under every client, and it always clears
		/// url.
		/// </summary>
		private const string SQL_UPDATE_SITUACAO = "UPDATE doc SET situacao=@situacao, url=null WHERE iddoc=@iddoc";

		#endregion

		#region Parametros SQL

		private const string PARM_CLIENTE = "@cliente";
    private const string PARM_IDDOC = "@iddoc";
    private const string PARM_SERVICO = "@servico";
    private const string PARM_DOCUMENTO = "@documento";
    private const string PARM_TITULO = "@titulo";
    private const string PARM_DATA_INCLUSAO = "@data_inclusao";
    private const string PARM_SITUACAO = "@situacao";
    private const string PARM_URL = "@url";
		private const string PARM_FORMATACAO = "@formatacao";
		private const string PARM_MOSTRACABRODAPE = "@mostracabrodape";
		private const string PARM_DATAINICIO = "@data_inicio";
		private const string PARM_DATAFIM = "@data_fim";

		#endregion
			
		#region Insert/Update/Delete Documento
		
		public static void Incluir(DocInfo context)
    {
      // The Value assignments below address this array by position, so inserting or reordering an
      // entry here means renumbering them.
      SQLiteParameter[] parametros = new SQLiteParameter[] {
        
        new SQLiteParameter(PARM_CLIENTE, DbType.String, 40),
        new SQLiteParameter(PARM_IDDOC, DbType.Int64),
        new SQLiteParameter(PARM_SERVICO, DbType.String, 6),
        new SQLiteParameter(PARM_DOCUMENTO, DbType.String, 40),
        new SQLiteParameter(PARM_TITULO, DbType.String, 140),
        new SQLiteParameter(PARM_DATA_INCLUSAO, DbType.Date),
        new SQLiteParameter(PARM_SITUACAO, DbType.String, 2),
        new SQLiteParameter(PARM_URL, DbType.String),
				new SQLiteParameter(PARM_FORMATACAO, DbType.String, 2),
				new SQLiteParameter(PARM_MOSTRACABRODAPE, DbType.String, 2)

      };

      parametros[0].Value = context.Cliente;
      parametros[1].Value = context.IdDoc;
      parametros[2].Value = context.Servico;
      parametros[3].Value = context.Documento;
      parametros[4].Value = context.Titulo;
      parametros[5].Value = context.Data_inclusao;
      parametros[6].Value = context.Situacao;
      parametros[7].Value = context.Url;
			parametros[8].Value = context.Formatacao;
			parametros[9].Value = context.MostraCabRodape;

      try
      {
				SQLiteHelper.ExecuteNonQuery(SQLiteHelper.CONN_STRING, CommandType.Text, SQL_INSERT_DOCS, parametros);
      }
      catch (Exception ex)
      {
        // The new Exception carries only the message text; the original exception type and stack
        // are not passed along.
        throw new Exception("Erro incluindo Documento : " + ex.Message);
      }
    }

    /// <summary>
    /// Updates the row matching context.Cliente and context.IdDoc; the affected-row count is
    /// discarded, so when no row matches the call still completes without error.
    /// </summary>
    public static void Alterar(DocInfo context)
    {
      SQLiteParameter[] parametros = { new SQLiteParameter(PARM_DATA_INCLUSAO, DbType.Date),
                                    new SQLiteParameter(PARM_SITUACAO, DbType.String, 2),
                                    new SQLiteParameter(PARM_URL, DbType.String),
                                    new SQLiteParameter(PARM_CLIENTE, DbType.String, 20),
                                    new SQLiteParameter(PARM_IDDOC, DbType.Int64)
                                  };
      parametros[0].Value = context.Data_inclusao;
      parametros[1].Value = context.Situacao;
      parametros[2].Value = context.Url;
      parametros[3].Value = context.Cliente;
      parametros[4].Value = context.IdDoc;

      try
      {
				SQLiteHelper.ExecuteNonQuery(SQLiteHelper.CONN_STRING, CommandType.Text, SQL_UPDATE_DOCS, parametros);
      }
      catch (Exception ex)
      {
        throw new Exception("Erro alterando Documento : " + ex.Message);
      }
    }
		#endregion

		#region Obter Lista de Documentos


    /// <summary>
    /// Loads the whole filtered table into memory; an empty table yields an empty list, never null.
    /// </summary>
    public static List<DocInfo> ObterListaDeDocumentos()
    {
      List<DocInfo> docs = new List<DocInfo>();
      DocInfo doc = null;

      try
      {
        using (SQLiteDataReader objReader = SQLiteHelper.ExecuteReader(SQLiteHelper.CONN_STRING, CommandType.Text, SQL_SELECT_DOCS, null))
        {
          while (objReader.Read())
          {
            doc = new DocInfo();
            // Text columns are trimmed, but situacao, url, formatacao and mostracabrodape are kept
            // as stored. A NULL column reads as DBNull, whose ToString is an empty string, so a
            // missing url becomes "".
            doc.Cliente = objReader["cliente"].ToString().Trim();
            // iddoc is parsed as int before widening to the long IdDoc, so a stored id above
            // 2147483647 makes int.Parse throw.
            doc.IdDoc = int.Parse(objReader["iddoc"].ToString());
            doc.Servico = objReader["servico"].ToString().Trim();
            doc.Documento = objReader["documento"].ToString().Trim();
            doc.Titulo = objReader["titulo"].ToString().Trim();
            // data_inclusao is passed through its string form into DateTime.Parse, which reads it
            // using the current culture.
            doc.Data_inclusao = DateTime.Parse(objReader["data_inclusao"].ToString());
            doc.Situacao = objReader["situacao"].ToString();
						doc.Url = objReader["url"].ToString();
						doc.Formatacao = objReader["formatacao"].ToString();
						doc.MostraCabRodape = objReader["mostracabrodape"].ToString();

            docs.Add(doc);
          }
          objReader.Close();
        }

        return docs;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }


    /// <summary>
    /// Returns null when no 'N' row matches; if several match, each one overwrites doc and the last
    /// row read is returned.
    /// </summary>
    public static DocInfo GetDocumento(string cliente, string documento)
    {
      DocInfo doc = null;
      SQLiteParameter[] parametros = { new SQLiteParameter(PARM_CLIENTE, DbType.String, 20),
                                        new SQLiteParameter(PARM_DOCUMENTO, DbType.String, 20) };
      parametros[0].Value = cliente;
      parametros[1].Value = documento;

     
      try
      {
        using (SQLiteDataReader objReader = SQLiteHelper.ExecuteReader(SQLiteHelper.CONN_STRING, CommandType.Text, SQL_SELECT_DOCS_SITUACAO_N, parametros))
        {
          while (objReader.Read())
          {
            doc = new DocInfo();
            doc.Cliente = objReader["cliente"].ToString().Trim();
            doc.IdDoc = int.Parse(objReader["iddoc"].ToString());
            doc.Servico = objReader["servico"].ToString().Trim();
            doc.Documento = objReader["documento"].ToString().Trim();
            doc.Titulo = objReader["titulo"].ToString().Trim();
            doc.Data_inclusao = DateTime.Parse(objReader["data_inclusao"].ToString());
            doc.Situacao = objReader["situacao"].ToString();
						doc.Url = objReader["url"].ToString();
						doc.Formatacao = objReader["formatacao"].ToString();
						doc.MostraCabRodape = objReader["mostracabrodape"].ToString();
          }
          objReader.Close();
        }
        return doc;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

		#endregion

		#region Excluir

    /// <summary>
    /// Reads data_inclusao of the first matching row regardless of situacao. If the scalar comes
    /// back null, the ToString call throws inside the try and reaches the caller as the wrapped
    /// 'Erro ObterDataDocumento' exception.
    /// </summary>
    public static DateTime ObterDataDocumento(string cliente, string documento)
    {
      SQLiteParameter[] parametros = { new SQLiteParameter(PARM_CLIENTE, DbType.String, 20),
                                        new SQLiteParameter(PARM_DOCUMENTO, DbType.String, 20) };
      parametros[0].Value = cliente;
      parametros[1].Value = documento;

      try
      {
				return DateTime.Parse(SQLiteHelper.ExecuteScalar(SQLiteHelper.CONN_STRING, CommandType.Text, SQL_SELECT_DOCS_DATAINCL, parametros).ToString());
      }
      catch (Exception ex)
      {
        throw new Exception("Erro ObterDataDocumento : " + ex.Message);
      }
    }

    public static void ExcluiTodosDocumento()
    {
      // The bare catch replaces any failure with a fixed message, dropping the underlying cause.
      try
      {
				SQLiteHelper.ExecuteNonQuery(SQLiteHelper.CONN_STRING, CommandType.Text, SQL_EXCLUI_DOCS, null);
      }
      catch
      {
        throw new Exception("Erro excluindo documentos");
      }
    }
		#endregion Excluir

		#region Atualiza Documento

    public static void AtualizaDocumento(DocInfo context, TipoAcao tipoAcao)
    {
      try
      {
        // CONTINUA falls through both branches and leaves the table untouched. Errors are wrapped
        // again, so a failed insert surfaces as 'Erro AtualizaDocumento : Erro incluindo Documento
        // : <cause>'.
        if (tipoAcao == TipoAcao.INCLUI)
        {
          DAO.Doc.Incluir(context);
        }   
        else
          if (tipoAcao == TipoAcao.ALTERA)
          {
            DAO.Doc.Alterar(context);
          }
      } 
      catch (Exception ex)
      {
        throw new Exception("Erro AtualizaDocumento : " + ex.Message);
      }
    }

    /// <summary>
    /// Compares the stored data_inclusao for this client and id with dataincl. Example: stored day
    /// 1 and dataincl day 3 gives ALTERA; stored day 3 and dataincl day 3, or a later stored date,
    /// gives CONTINUA; no row gives INCLUI.
    /// </summary>
    public static TipoAcao ExisteDocumentoMesmaDataInclusao(string Cliente, long IdDoc, DateTime dataincl)
    {
      string sql = "SELECT data_inclusao FROM doc WHERE cliente=@cliente AND iddoc=@iddoc";
      SQLiteParameter[] parametros = { new SQLiteParameter(PARM_CLIENTE, DbType.String, 20),
                                        new SQLiteParameter(PARM_IDDOC, DbType.Int64) };
      parametros[0].Value = Cliente;
      parametros[1].Value = IdDoc;
      try
      {
        object objRetorno = SQLiteHelper.ExecuteScalar(SQLiteHelper.CONN_STRING, CommandType.Text, sql, parametros);
        if (objRetorno == null)
          return TipoAcao.INCLUI;

        if (DateTime.Parse(objRetorno.ToString()) < dataincl)
          return TipoAcao.ALTERA;
        else
          return TipoAcao.CONTINUA;
      }
      catch (Exception e)
      {
        throw new Exception(e.Message);
      }
    }

		#endregion Atualiza Documento
	}
}
