/*
 * Checks whether a newer version is available. It loads the stored login for the key given to the
 * constructor, authenticates with the web service to get a session key, asks for the published
 * version and compares it with the version passed in. Every outcome is reported in a message box.
 * A mismatch offers to open the download page, and any exception is shown in an error box instead
 * of propagating.
 */
using System;
using System.Windows;
using System.Diagnostics;
using AssinaSeldetiaWEBCore.Util;
using AssinaSeldetiaWEBCore.DAO;
using System.Windows.Forms;

namespace AssinaSeldetiaWEBCore.Services
{
    public class VerificaAtualizacao : Command
    {
        private string _login;
        private string _versao;
        private CommandHandler _core = new CommandHandler();
        public VerificaAtualizacao(string login,string versao)
        {
            _login = login;
            _versao = versao;

        }

        internal override void Execute()
        {

            string chave = "";
            string senha = "";
            string sessionkey = "";
            string faultMessage = "";
            string versao = "";

            try
            {

                Login datalogin = new Login();

                // The key, password and Id used in every service call below all come from this
                // record.
                LoginInfo datainfo = datalogin.ObterLoginPeloChave(_login);

                chave = datainfo.Chave;
                senha = datainfo.Senha;

                // obter sessionkey
                ServicoWS webserv = new ServicoWS();
                // Authenticacao fills sessionkey or faultMessage through the ref arguments. If it
                // fails, the check stops before the version is requested.
                if (!webserv.GetInstance(datainfo.Id).Autenticacao(chave, senha, ref sessionkey, ref faultMessage))
                {
                    System.Windows.Forms.MessageBox.Show("Não foi possivel efetuar autenticação : " + SuporteXML.trataErro(faultMessage),"Verificar versão");
                    return;
                }
                
                if (webserv.GetInstance(datainfo.Id).VerificarVersaoAssinaWeb(sessionkey, ref versao, ref faultMessage))
                {
                    // verifica se a versão retornada eh igual à desta dll
                    if (versao != _versao)
                    {
                        if (System.Windows.Forms.MessageBox.Show("Já está disponível uma nova versão do Assina SeldeTia Web para download. Deseja atualizá-lo?", "Atualização", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // The download page is opened in the default browser only after the
                            // user answers Yes.
                            System.Diagnostics.Process.Start("http://www.downloads-portal.example/downloads.aspx");
                            // abre url com o executavel de atualizacao 
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Não há atualizações para o Assina SeldeTia Web.", "Verificar Atualização");
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Não foi possivel verificar atualização : " + SuporteXML.trataErro(faultMessage), "Verificar Atualização");
                }
            }
            
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message,"Erro");

            }
        }

    }

}
