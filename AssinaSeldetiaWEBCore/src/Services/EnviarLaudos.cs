/*
 * Uploads a list of signed PDF documents to a web service one at a time. Each file is deleted
 * after it is sent successfully, and each success advances a WinForms progress bar. Callers set
 * the status label, progress bar, document list and active login through properties before calling
 * Execute, which takes its credentials from that login. Status lines and service errors build up
 * in one shared StringBuilder, which is written to the log when the run finishes or when an
 * exception stops it. A rejected send keeps its file and the loop goes on, but a missing file or
 * any thrown exception ends the whole run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore.DAO;
using System.IO;
using AssinaSeldetiaWEBCore.Util;
using System.Net;
using System.Threading;

namespace AssinaSeldetiaWEBCore.Services
{
  public  class EnviarLaudos
    {
        private enum tipoMensagem
        {
            MSG_ERR_INFORMACOES_USUARIO,
            MSG_ERR_ATUALIZA_VERSAO,
            MSG_ERR_CANCELAMENTO,
            MSG_ERR_AUTENTICACAO,
            MSG_ERR_WEBEXCEPTION,
            MSG_CONCLUIDO,
            MSG_ERR
        }

        /// <summary>
        /// Collects every status and error line of a run; it is passed by ref to LogApp.GravaLog.
        /// </summary>
        StringBuilder _logexec = new StringBuilder();
        private string _dirapp;
        private string _chave;
        private string _senha;
        private string _cripto;
        string _erro;
        string _logpath;
        System.Globalization.CultureInfo _ci = new System.Globalization.CultureInfo("pt-BR");
        int _contador;
        /// <summary>
        /// Set when the instance is created, not when Execute starts.
        /// </summary>
        DateTime _timestart = DateTime.Now;
        DateTime _timestop;

        string _pathOrigem = Configuracoes.GetPathTempdir();


        Label _lblstatus;
        LoginInfo _loginAtivo;
        ProgressBar _progressStatus;
        List<DAO.DocumentoDTO> _listaDocumentoDTO;        


        public EnviarLaudos()
        {
            _dirapp = Configuracoes.PegaCaminhoApp();            
            _logpath = Configuracoes.PegaCaminhoApp() + "Log\\";
        }


        /// <summary>
        /// Must be set before Execute, because SetStatus writes to the label without a null check.
        /// </summary>
        public Label LabelStatus { set { _lblstatus = value; } }

        /// <summary>
        /// Must be set before Execute, which sets its Minimum and Maximum before the loop.
        /// </summary>
        public ProgressBar ProgressStatus
        {
            set { _progressStatus = value; }
        }

        /// <summary>
        /// Lista dos documentos que foram selecionados para enviar
        /// </summary>
        public List<DAO.DocumentoDTO>
            ListaDocumentos
        {
            get { return _listaDocumentoDTO; }

            set { _listaDocumentoDTO = value; }
        }

        /// <summary>
        /// Login usado no envio dos documentos
        /// </summary>
        public LoginInfo LoginAtivo
        {
            // Must be set before Execute, which reads Chave, Senha, Cripto and Id from it.
            set { _loginAtivo = value; }
        }



        /// <summary>
        /// The value stays in range because the counter never exceeds the document count used as
        /// Maximum.
        /// </summary>
        private void
            ShowProgress(int ContRec)
        {
            //Progress status
            _progressStatus.Value = ContRec;
        }


        private void SetStatus(string mensagem)
        {
            _lblstatus.Text = mensagem;
            _logexec.AppendLine(mensagem);
        }


        public void Execute()
        {
            _erro = "";
            _chave = _loginAtivo.Chave;
            _senha = _loginAtivo.Senha;
            _cripto = _loginAtivo.Cripto;

            ServicoWS _webServ = new ServicoWS();

            try
            {
                // With 5 documents the bar's Maximum is 5, and it reaches 5 only if all five sends
                // succeed.
                int nrrows = _listaDocumentoDTO.Count;

                _contador = 0;
                _progressStatus.Minimum = 0;
                _progressStatus.Maximum = nrrows;


                 foreach(DocumentoDTO row in _listaDocumentoDTO)
                 {
                    
                     //nome do arquivo a enviar: pasta de assinados + documento + ".PDF"
                     string filename = Configuracoes.GetPathAssinados() + row.CodigoDocumento + ".PDF";

                     long iddoc = row.IdDocumento;

                     // A missing file throws here, falls to the generic catch, and leaves the
                     // remaining documents unsent.
                     byte[] filedata= LeArquivo(filename);
                     
                     // Cleared for each document so that an error from an earlier document is not
                     // logged again.
                     _erro = "";
                     SetStatus("Enviando documento ..."+Path.GetFileName(filename));
                         // The service reports failure through its return value and writes its
                         // error text into _erro by ref.
                         if (!_webServ.GetInstance(_loginAtivo.Id).Enviardocumento(_cripto,_chave, _senha,
                                                                                   iddoc, filedata,
                                                                                   ref _erro))
                         {                            
                             _logexec.AppendLine(_erro);

                            // The signed file is kept when the send fails, so it is not lost.
                         }
                         else
                         {
                             // The file is deleted only after a confirmed send, so a rerun resends
                             // only documents that were not accepted.
                             File.Delete(filename);
                             _contador++;
                             ShowProgress(_contador);                             
                         }
                 }
                 // The total counts only successful sends, not every document that was attempted.
                 _logexec.AppendLine(MontaMensagem(tipoMensagem.MSG_CONCLUIDO, null, ""));
                 SetStatus("Concluído!");
                 LogApp.GravaLog(ref _logexec, true);
             

            }
            catch (WebException webex)
            {
                // Ends the run: files already sent are deleted and the rest stay in the signed
                // folder.
                _logexec.AppendLine(MontaMensagem(tipoMensagem.MSG_ERR_WEBEXCEPTION, webex, ""));
                LogApp.GravaLog(ref _logexec, true);
            }
            catch (ThreadAbortException ex)
            {
                // The runtime raises a ThreadAbortException again at the end of this block, so the
                // abort still goes ahead after the log is written.
                _logexec.AppendLine(MontaMensagem(tipoMensagem.MSG_ERR_CANCELAMENTO, ex, ""));
                LogApp.GravaLog(ref _logexec, true);
            }
            catch (Exception ex)
            {
                _logexec.AppendLine(MontaMensagem(tipoMensagem.MSG_ERR, ex, ""));
                LogApp.GravaLog(ref _logexec, true);
            }
        }


        private byte[] LeArquivo(string filename)
        {

            if (!File.Exists(filename))
            {
                throw new FileLoadException("Arquivo não encontrado "+filename);
            }

            return File.ReadAllBytes(filename);

        }

        /// <summary>
        /// Only the exception types dereference ex, so null is safe only for MSG_CONCLUIDO. A type
        /// with no branch, such as MSG_ERR_ATUALIZA_VERSAO, gives an empty string.
        /// </summary>
        private string MontaMensagem(tipoMensagem tpMsg, Exception ex, string msgadic)
        {

            StringBuilder msg = new StringBuilder();            
            _timestop = DateTime.Now;
            _timestop.Subtract(_timestart);
            
            if (tpMsg == tipoMensagem.MSG_CONCLUIDO)
            {
                msg.AppendLine("Total de laudos enviados : " + _contador);
            }

            if (tpMsg == tipoMensagem.MSG_ERR_AUTENTICACAO)
            {
                msg.AppendLine("Ocorreu um erro durante a autenticação dos dados: " + msgadic);
                msg.AppendLine("");
            }
            if (tpMsg == tipoMensagem.MSG_ERR_CANCELAMENTO)
            {
                msg.AppendLine("Envio de resultados cancelado pelo Usuário." + msgadic);
            }

            if (tpMsg == tipoMensagem.MSG_ERR_WEBEXCEPTION)
            {
                msg.AppendLine("WEBEXCEPTION : " + ex.Message);
            }
            if (tpMsg == tipoMensagem.MSG_ERR)
            {
                msg.AppendLine("Erro: " + ex.TargetSite + " - " + ex.Message);
            }
            return msg.ToString();

        }

    }
}
