/*
 * Manages user accounts in the SQLite login table and checks credentials against a remote web
 * service. The instance methods insert, fetch, list and delete accounts and change passwords,
 * issuing parameterised SQL through SQLiteHelper; deleting a user also removes that id's rows from
 * log and config. The static AutenticaUsuario sends the stored chave and senha to ServicoWS. On
 * success it writes the returned encrypted code back into the caller's LoginInfo, and on failure
 * it reports to the user in a MessageBox.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Data;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using AssinaSeldetiaWEBCore.Util;

namespace  AssinaSeldetiaWEBCore.DAO
{
	#region Classe Login
	public class Login
	{
		#region SQL

		private const string SELECT_LOGIN = "SELECT id, chave, senha, nome FROM login";

		private const string SELECT_LOGIN_CHAVE = "SELECT id, chave, senha, nome FROM login WHERE chave=@chave";
		private const string SELECT_LOGIN_ID = "SELECT id, chave, senha, nome FROM login WHERE id=@id";
		/// <summary>
		/// id is not supplied, so the new account's id comes from the table.
		/// </summary>
		private const string INSERT_LOGIN = "INSERT INTO login(chave, senha, nome) values (@chave, @senha, @nome)";
		/// <summary>
		/// Changes senha and nome together; AlterarSenha uses the narrower UPDATE_LOGIN_SENHA
		/// instead.
		/// </summary>
		private const string UPDATE_LOGIN = "UPDATE login SET senha=@senha, nome=@nome WHERE id=@id";
		private const string UPDATE_LOGIN_SENHA = "UPDATE login SET senha=@senha WHERE id=@id";
		private const string DELETE_LOGIN = "DELETE FROM login WHERE id=@id";
		private const string DELETE_CONFIG = "DELETE FROM config WHERE id=@id";
		private const string DELETE_LOG = "DELETE FROM log WHERE id=@id";

		#endregion

		#region Parametros SQL

		protected const string PARM_ID = "@id";
		protected const string PARM_CHAVE = "@chave";
		protected const string PARM_SENHA = "@senha";
		protected const string PARM_NOME = "@nome";

		#endregion

		#region Insert/Update/Delete Login

		public void Incluir(LoginInfo login)
		{
			SQLiteParameter[] parametros = null;

			parametros = new SQLiteParameter[] {
        new SQLiteParameter(PARM_CHAVE, DbType.String),
        new SQLiteParameter(PARM_SENHA, DbType.String),
        new SQLiteParameter(PARM_NOME, DbType.String)
      };

			parametros[0].Value = login.Chave;
			parametros[1].Value = login.Senha;
			parametros[2].Value = login.Nome;

			try
			{
				SQLiteHelper.ExecuteNonQuery(SQLiteHelper.CONN_STRING, CommandType.Text, INSERT_LOGIN, parametros);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Deletes in the order log, login, config, reusing one parameter array bound to login.Id
		/// for all three. No transaction is opened here, so if a later statement fails the earlier
		/// deletions stay applied.
		/// </summary>
		public void ExcluirUsuario(LoginInfo login)
		{
			SQLiteParameter[] parametros = null;

			parametros = new SQLiteParameter[] {
        new SQLiteParameter(PARM_ID, DbType.Int32)
			};

			parametros[0].Value = login.Id;

			try
			{
				SQLiteHelper.ExecuteNonQuery(SQLiteHelper.CONN_STRING, CommandType.Text, DELETE_LOG, parametros);
				SQLiteHelper.ExecuteNonQuery(SQLiteHelper.CONN_STRING, CommandType.Text, DELETE_LOGIN, parametros);
				SQLiteHelper.ExecuteNonQuery(SQLiteHelper.CONN_STRING, CommandType.Text, DELETE_CONFIG, parametros);
			}
			catch
			{
				throw;
			}
		}

		#endregion Insert/Update/Delete

		#region Obter Login

		/// <summary>
		/// Returns null when no account has this chave; if several do, the last row read overwrites
		/// the earlier ones.
		/// </summary>
		public LoginInfo ObterLoginPeloChave(string chave)
		{
			LoginInfo login = null;

			SQLiteParameter[] parametros = { new SQLiteParameter(PARM_CHAVE, DbType.String) };
			parametros[0].Value = chave;

			try
			{
				using (SQLiteDataReader objReader = SQLiteHelper.ExecuteReader(SQLiteHelper.CONN_STRING, CommandType.Text, SELECT_LOGIN_CHAVE, parametros))
				{
					while (objReader.Read())
					{
						login = new LoginInfo();
						login.Id = int.Parse(objReader["id"].ToString());
						login.Chave = objReader["chave"].ToString().Trim();
						// Stored fields are trimmed, so trailing spaces in senha or nome are lost
						// on every read.
						login.Senha = objReader["senha"].ToString().Trim();
						login.Nome = objReader["nome"].ToString().Trim();
					}
					objReader.Close();
				}
				return login;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Same mapping as ObterLoginPeloChave but matched on id; null when absent.
		/// </summary>
		public LoginInfo ObterLoginPeloID(int id)
		{
			LoginInfo login = null;

			SQLiteParameter[] parametros = { new SQLiteParameter(PARM_ID, DbType.Int32) };
			parametros[0].Value = id;

			try
			{
				using (SQLiteDataReader objReader = SQLiteHelper.ExecuteReader(SQLiteHelper.CONN_STRING, CommandType.Text, SELECT_LOGIN_ID, parametros))
				{
					while (objReader.Read())
					{
						login = new LoginInfo();
						login.Id = int.Parse(objReader["id"].ToString());
						login.Chave = objReader["chave"].ToString().Trim();
						login.Senha = objReader["senha"].ToString().Trim();
						login.Nome = objReader["nome"].ToString().Trim();
					}
					objReader.Close();
				}
				return login;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public List<LoginInfo> ObterListaDeLogin()
		{
			List<LoginInfo> logins = new List<LoginInfo>();
			LoginInfo login = null;

			try
			{
				using (SQLiteDataReader objReader = SQLiteHelper.ExecuteReader(SQLiteHelper.CONN_STRING, CommandType.Text, SELECT_LOGIN, null))
				{
					while (objReader.Read())
					{
						login = new LoginInfo();
						login.Id = int.Parse(objReader["id"].ToString());
						login.Chave = objReader["chave"].ToString().Trim();
						login.Senha = objReader["senha"].ToString().Trim();
						login.Nome = objReader["nome"].ToString().Trim();


						logins.Add(login);
					}
					objReader.Close();
				}

				return logins;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion Obter Login

		#region Funções de Login

		/// <summary>
		/// Autentica o código do usuário e a senha no Webservice (ServicoWS) através de AutenticacaoV2.
		/// Se a autenticação for sucesso, atualiza o objeto login com o código criptografado.
		/// </summary>
		public static bool AutenticaUsuario(ref LoginInfo context)
		{
			string chave = "";
			string senha = "";
			string cripto = "";
			string erro = "";

			// context.Id is passed to GetInstance below, so it should already hold the user's id,
			// along with Chave and Senha.
			ServicoWS sl = new ServicoWS();

			try
			{
				chave = context.Chave;
				senha = context.Senha;

        // On rejection the service's error text goes through SuporteXML.trataErro into a modal
        // warning, and the method returns false without touching context.
        if (!sl.GetInstance(context.Id).AutenticacaoV2(chave, senha, ref cripto, ref erro))
				{
					MessageBox.Show(SuporteXML.trataErro(erro) + ". Entre em contato com a SeldeTia.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				// Cripto is written only on success. Any exception raised inside the try is shown
				// as a warning and becomes false, so callers get a result rather than an exception
				// from that block.
				context.Cripto = cripto;
				return true;
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message + ". Entre em contato com a SeldeTia.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

		}

		/// <summary>
		/// Changes only senha for the row with loginInfo.Id; nome and chave are untouched, and an
		/// id with no row updates nothing.
		/// </summary>
		public void AlterarSenha(LoginInfo loginInfo)
		{
			SQLiteParameter[] parametros = null;

			parametros = new SQLiteParameter[] {
				new SQLiteParameter(PARM_SENHA, DbType.String),
				new SQLiteParameter(PARM_ID, DbType.Int32)
			};

			parametros[0].Value = loginInfo.Senha;
			parametros[1].Value = loginInfo.Id;

			try
			{
				SQLiteHelper.ExecuteNonQuery(SQLiteHelper.CONN_STRING, CommandType.Text, UPDATE_LOGIN_SENHA, parametros);
			}
			catch
			{
				throw;
			}
		}
		#endregion Funções de Login
	}

	#endregion Login
}
