/*
 * Downloads the content of every checked document in a WinForms list view and turns each one into
 * a PDF file in the configured temp directory. A caller must set LoginAtivo, lvwItems, LabelStatus
 * and ProgressStatus before calling Execute, because Execute and its helpers use all four without
 * checks. Execute builds DocumentoDTO objects from the checked rows, asks the web service for each
 * document's content, and passes each successful result to ConverteToPDF, which writes a temporary
 * HTML file and converts it. Progress, per-document errors and a closing summary collect in the
 * shared _logexec buffer, which is handed to LogApp.GravaLog. The counters and the start time feed
 * the summary that MontaMensagem builds.
 */
using AssinaSeldetiaWEBCore.DAO;
using AssinaSeldetiaWEBCore.Util;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using ExpertPdf.HtmlToPdf;
using System.Globalization;
using Google.Apis.Urlshortener.v1.Data;
using Google.Apis.Urlshortener.v1;
using Google.Apis.Services;

namespace AssinaSeldetiaWEBCore.Services
{
    public class BuscarLaudos
    {
        #region Declarações

        private string _dirapp, _dirimagens;
        private string _chave, _senha, _cripto;
        private string _erro;
        /// <summary>
        /// Shared log buffer. SetStatus, ConverteToPDF and the catch blocks append to it, and
        /// Execute replaces it with a new buffer at the start of each run.
        /// </summary>
        private StringBuilder _logexec = new StringBuilder();
        private string _logpath;
        private string _logfile;

        /// <summary>
        /// Counts documents whose content the service returned. A document still counts here when
        /// its PDF conversion later fails.
        /// </summary>
        private int _contador;
        /// <summary>
        /// Counts only PDFs actually written to disk, so it can be lower than _contador.
        /// </summary>
        private int _contador_convertidos;

        /// <summary>
        /// Set when the object is created, so the reported duration runs from construction, not
        /// from the start of Execute.
        /// </summary>
        private DateTime _timestart = DateTime.Now;
        private DateTime _timestop;
        private Label _lblstatus;
        private LoginInfo _loginAtivo;
        private ListView _listview;
        private List<DocumentoDTO> listaDocumentos;
        private ProgressBar _progressStatus;

        private CultureInfo _ci = new CultureInfo("pt-BR");
        /// <summary>
        /// Destination directory for the generated PDFs. CarregaArquivos checks the same directory
        /// to mark rows as ready.
        /// </summary>
        private string _pathOrigem = Configuracoes.GetPathTempdir();

        private const string TIPO_DIRETORIO_LOGO = "imagens\\logos";
        private const string TIPO_DIRETORIO_FUNDO = "imagens\\fundos";
        private const string TIPO_DIRETORIO_RODAPE = "imagens\\rodape";
        private const string TIPO_DIRETORIO_ASSINATURA = "ass";

        private const string TIPO_DIRETORIO_LOGO_RP = "imagens_RP\\logos";
        private const string TIPO_DIRETORIO_RODAPE_RP = "imagens_RP\\rodape";

        /// <summary>
        /// Selects the text MontaMensagem builds. Values without their own branch there produce
        /// only the duration line.
        /// </summary>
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

        #endregion Declarações

        public BuscarLaudos()
        {
            _dirapp = Configuracoes.PegaCaminhoApp();
            _dirimagens = _dirapp + @"imagens\";

            _logpath = Configuracoes.PegaCaminhoApp() + "Log\\";
            _logfile = "AssinaSeldetiaWeb.log";
        }

        #region Propriedades

        public List<DocumentoDTO> ListaDocumentos
        {
            get { return listaDocumentos; }
        }

        /// <summary> Exibe status da operação. </summary>
        public Label LabelStatus
        {
            set
            {
                _lblstatus = value;
            }
        }

        public ProgressBar ProgressStatus
        {
            set
            {
                _progressStatus = value;
            }
        }

        public ListView lvwItems
        {
            set
            {
                _listview = value;
            }
        }

        public LoginInfo LoginAtivo
        {
            set
            {
                _loginAtivo = value;
            }
        }

        #endregion Propriedades

        #region Metodos

        /// <summary>
        /// The value must stay within the Minimum and Maximum that Execute sets from the number of
        /// checked rows.
        /// </summary>
        private void ShowProgress(int ContRec)
        {
            _progressStatus.Value = ContRec;
        }

        /// <summary>
        /// Writes the message to both the log buffer and the status label. LineFeed adds a blank
        /// log line before it.
        /// </summary>
        private void SetStatus(string mensagem, bool LineFeed = false)
        {
            if (LineFeed)
                _logexec.AppendLine("");
            
            _logexec.AppendLine(mensagem);
            _lblstatus.Text = mensagem;
        }

        /// <summary>
        /// Any failure that escapes the loop is logged, the log is passed to GravaLog, and a new
        /// Exception carrying only the message is thrown. Callers therefore lose the original
        /// exception type and stack.
        /// </summary>
        public void Execute()
        {
            _erro = "";

            _chave = _loginAtivo.Chave;
            _senha = _loginAtivo.Senha;
            _cripto = _loginAtivo.Cripto;

            ServicoWS servicoWS = new ServicoWS();

            CommandHandler core = new CommandHandler();

            try
            {
                #region Recebe Documentos

                // Only checked rows become documents. A non-numeric row Tag makes long.Parse throw
                // here, which ends the run through the general catch.
                listaDocumentos = GetListaDocumentos(_listview.Items);

                int qtde = listaDocumentos.Count;
                _contador = 0;
                _contador_convertidos = 0;

                _progressStatus.Minimum = 0;
                // Maximum equals the number of checked rows, but _contador rises only on
                // successful fetches, so the bar stops short of the end when any fetch fails.
                _progressStatus.Maximum = qtde;

                _logexec = new StringBuilder();
                LogApp.GravaLog(ref _logexec, false);

                foreach (DocumentoDTO item in listaDocumentos)
                {
                    SetStatus("Recebendo/Convetendo ..." + item.CodigoDocumento, false);

                    long idDocumento = item.IdDocumento;
                    string urllaudo = "";
                    _erro = "";

                    // On success the service fills urllaudo with the document content. On failure
                    // it returns false with _erro set, and the document is logged and skipped
                    // without stopping the loop.
                    if (!servicoWS.GetInstance(_loginAtivo.Id).GetHtmlLaudoPeloIdDocumento(_cripto, _chave, idDocumento, ref urllaudo, ref _erro))
                    {
                        _logexec.AppendLine(_erro);
                    }
                    else
                    {
                        // Url carries the returned content, which ConverteToPDF writes to disk as
                        // HTML.
                        item.Url = urllaudo;

                        ConverteToPDF(_pathOrigem, item);

                        // Example: 5 checked rows with one fetch failure and one conversion error
                        // give 4 received and 3 converted in the summary.
                        _contador++;
                        ShowProgress(_contador);
                    }
                }

                // The summary with both counters and the duration is logged after a blank line.
                // The label then shows the final text.
                SetStatus(MontaMensagem(tipoMensagem.MSG_CONCLUIDO, null, ""), true);

                SetStatus("Concluído!", false);

                LogApp.GravaLog(ref _logexec, true);

                #endregion Recebe Documentos
            }
            catch (WebException we)
            {
                _logexec.AppendLine(MontaMensagem(tipoMensagem.MSG_ERR_WEBEXCEPTION, we, ""));
                LogApp.GravaLog(ref _logexec, true);

                throw new Exception(we.Message);
            }
            catch (ThreadAbortException te)
            {
                _logexec.AppendLine(MontaMensagem(tipoMensagem.MSG_ERR_CANCELAMENTO, te, ""));
                LogApp.GravaLog(ref _logexec, true);

                throw new Exception(te.Message);
            }
            catch (Exception ex)
            {
                _logexec.AppendLine(MontaMensagem(tipoMensagem.MSG_ERR, ex, ""));
                LogApp.GravaLog(ref _logexec, true);

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Every step's failure is caught and logged, so one bad document never stops Execute.
        /// After an error, the temporary HTML file may remain on disk.
        /// </summary>
        private void ConverteToPDF(string pathdest, DocumentoDTO doc)
        {
            try
            {
                string codigoDocumento = doc.CodigoDocumento;

                // Invalid file name characters include path separators, so rejecting them keeps
                // the code usable as a file name and keeps both files inside their directories.
                if (codigoDocumento.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    _logexec.AppendLine("Código de documento inválido: " + codigoDocumento);
                    return;
                }

                string pathHtmlTempdir = Configuracoes.GetPathHtmlTempdir();
                // Paths are joined by plain concatenation, so the configured directory must end
                // with a separator for the file to land inside it.
                string arquivoNomeHtml = pathHtmlTempdir + codigoDocumento + ".html";

                // Code page 28591 is ISO-8859-1, so characters outside Latin-1 are replaced rather
                // than written as themselves.
                using (StreamWriter sw = new StreamWriter(arquivoNomeHtml, false, System.Text.Encoding.GetEncoding(28591)))
                {
                    sw.Write(doc.Url);
                    sw.Close();
                }

                if (!Directory.Exists(pathdest))
                {
                    Directory.CreateDirectory(pathdest);
                }

                string arquivoNomePDF = pathdest + codigoDocumento + ".PDF";

                // Because the old PDF is deleted before converting, a failed conversion leaves no
                // PDF behind, and CarregaArquivos will not mark the document as ready from an
                // older file.
                if (File.Exists(arquivoNomePDF))
                    File.Delete(arquivoNomePDF);

                // Zero margins, fitted width and automatic page size make the pages follow the
                // HTML layout. Images are kept from splitting across pages, and JPEG quality 60
                // trades detail for file size.
                PdfConverter pdfConverter = new PdfConverter(0, 0);

                pdfConverter.PdfDocumentOptions.PdfCompressionLevel = PdfCompressionLevel.Normal;
                pdfConverter.PdfDocumentOptions.JpegCompressionEnabled = true;
                pdfConverter.PdfDocumentOptions.JpegCompressionLevel = 60;
                pdfConverter.PdfDocumentOptions.FitWidth = true;
                pdfConverter.PdfDocumentOptions.AutoSizePdfPage = true;
                pdfConverter.AvoidImageBreak = true;

                pdfConverter.PdfDocumentOptions.LeftMargin = 0;
                pdfConverter.PdfDocumentOptions.RightMargin = 0;
                pdfConverter.PdfDocumentOptions.TopMargin = 0;
                pdfConverter.PdfDocumentOptions.BottomMargin = 0;

                pdfConverter.LicenseKey = "YOUR_EXPERTPDF_LICENSE_KEY";

                // The local HTML file path is passed as the URL, so the converter renders the file
                // just written.
                byte[] pdfbytes = pdfConverter.GetPdfBytesFromUrl(arquivoNomeHtml);

                File.WriteAllBytes(arquivoNomePDF, pdfbytes);

                // Incremented only after the PDF bytes have been written.
                _contador_convertidos++;

                // The HTML file is removed only on success, because an exception jumps past this
                // line.
                File.Delete(arquivoNomeHtml);
            }
            catch (Exception ex)
            {
                _logexec.AppendLine(ex.Message);
            }
        }

        /// <summary>
        /// Reads subitems in the column order CarregaArquivos fills: 1 service code, 2 document
        /// code, 3 title, 4 inclusion date. The document id comes from Tag.
        /// </summary>
        private List<DocumentoDTO> GetListaDocumentos(ListView.ListViewItemCollection listViewItemCollection)
        {
            List<DocumentoDTO> lista = new List<DocumentoDTO>();

            foreach (ListViewItem it in listViewItemCollection)
            {
                if (it.Checked == true)
                {
                    DocumentoDTO doc = new DocumentoDTO();

                    doc.Cliente = _loginAtivo.Chave;
                    doc.CodigoDocumento = it.SubItems[2].Text;
                    doc.DataInclusao = Conversor.ConverterParaData(it.SubItems[4].Text);
                    doc.CodigoServico = it.SubItems[1].Text;
                    doc.IdDocumento = long.Parse(it.Tag.ToString());
                    doc.Titulo = it.SubItems[3].Text;

                    lista.Add(doc);
                }
            }

            return lista;
        }

        /// <summary>
        /// Inflates a GZip byte array into memory in 4 KB blocks and decodes the result as UTF-16
        /// little-endian text through UnicodeEncoding.
        /// </summary>
        private string Decompress(byte[] bytearray)
        {
            UnicodeEncoding bytetostring = new UnicodeEncoding();

            MemoryStream memory = new MemoryStream();

            MemoryStream memoryOut = new MemoryStream(bytearray);

            GZipStream cs = new GZipStream(memoryOut, CompressionMode.Decompress, true);
            int blocksize = 1024 * 4;
            byte[] buffer = new byte[blocksize];
            int sizeRead = 0;

            sizeRead = cs.Read(buffer, 0, blocksize);
            while (sizeRead > 0)
            {
                memory.Write(buffer, 0, sizeRead);
                sizeRead = cs.Read(buffer, 0, blocksize);
            }
            byte[] conteudo = new byte[memory.Length];
            memory.Position = 0;
            memory.Read(conteudo, 0, (int)memory.Length);
            return bytetostring.GetString(conteudo);
        }

        private void ShowStatusEnvio(string texto)
        {
            _lblstatus.Text = texto;
        }
        
        /// <summary>
        /// Also sets _timestop, so each call measures the time from construction up to that call.
        /// </summary>
        private string MontaMensagem(tipoMensagem tpMsg, Exception ex, string msgadic)
        {
            StringBuilder sResultado = new StringBuilder();
            _timestop = DateTime.Now;
            TimeSpan wExecucao = _timestop.Subtract(_timestart);

            if (tpMsg == tipoMensagem.MSG_CONCLUIDO)
            {
                sResultado.AppendLine("Total de laudos recebidos   : " + _contador);
                sResultado.AppendLine("Total de laudos convertidos : " + _contador_convertidos);
            }

            if (tpMsg == tipoMensagem.MSG_ERR_AUTENTICACAO)
            {
                sResultado.AppendLine("Ocorreu um erro durante a autenticação dos dados: " + msgadic);
                sResultado.AppendLine("");
            }

            if (tpMsg == tipoMensagem.MSG_ERR_CANCELAMENTO)
            {
                sResultado.AppendLine("Recebimento de resultados cancelado pelo Operadora." + msgadic);
            }

            if (tpMsg == tipoMensagem.MSG_ERR_WEBEXCEPTION)
            {
                // ex must be non-null for the web and generic error types, because these branches
                // read its message.
                sResultado.AppendLine("WEBEXCEPTION : " + ex.Message);
            }

            if (tpMsg == tipoMensagem.MSG_ERR)
            {
                sResultado.AppendLine("Erro: " + ex.TargetSite + " - " + ex.Message);
            }

            // Every message type ends with the duration line.
            sResultado.AppendLine("Duração: " + totalDuracaoExec(wExecucao.TotalSeconds));

            return sResultado.ToString();
        }

        /// <summary>
        /// Creates the directory if needed and overwrites any existing file of that name. Errors
        /// are shown in a message box and reported as false, and the stream is closed in finally
        /// either way.
        /// </summary>
        private bool SaveFile(string Name, byte[] Content, string SaveFilePath)
        {
            FileStream fs = null;

            try
            {
                // Adding the trailing backslash lets the file name be appended directly.
                if (!SaveFilePath.EndsWith(@"\"))
                {
                    SaveFilePath += @"\";
                }

                // garante que o path existe
                Directory.CreateDirectory(SaveFilePath);
                fs = File.Open(SaveFilePath + Name, FileMode.Create, FileAccess.Write);

                fs.Write(Content, 0, Content.Length);
                fs.Flush();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro");
                return false;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Example: 42.6 gives "43 segundo(s).", while 125.7 gives 2 minutes and 5 seconds because
        /// both parts are truncated. A value of 59.6 still takes the first branch and rounds to "60
        /// segundo(s).".
        /// </summary>
        private string totalDuracaoExec(double tempo)
        {
            if (tempo < 60)
                return tempo.ToString("0") + " segundo(s).";
            else
            {
                int min = (int)(tempo / 60);
                int seg = (int)(tempo % 60);

                return min.ToString("0") + " minuto(s) e " + seg.ToString("0") + " segundo(s).";
            }
        }

        #endregion Métodos
    }
}
