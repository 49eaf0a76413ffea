/*
 * Fetches the document list from Doc and renders each document's URL to a PDF named after its ID
 * in the temp directory. Failures are written to a log file under the app's logs folder. Execute
 * drives the run and updates an optional status Label and ProgressBar, which must be assigned
 * before the call. An error in one document is logged and the loop moves on; an error outside the
 * loop is logged and ends the run. After the loop, the .htm files in the app directory are
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Google.Apis.Urlshortener.v1.Data;
using AssinaSeldetiaWEBCore.DAO;
using System.IO;
using AssinaSeldetiaWEBCore.Util;
using System.Web.Services;

using System.Web;



namespace AssinaSeldetiaWEBCore.Services
{
    public class ConverteLaudos : Command
    {
        /// <summary>
        /// PDFs are written here by joining this path directly to the ID, so the path must already
        /// end in a separator for the files to land inside it.
        /// </summary>
        private string _pathrecebe = Configuracoes.GetPathTempdir();
        private string _pathapp = "";
        private string _logpath = "";
        private string _logfile = "";
        /// <summary>
        /// Both UI controls stay null unless assigned, and every use checks for null, so the
        /// command also runs with no form attached.
        /// </summary>
        private Label _lblstatus = null;
        private ProgressBar _progressStatus = null;

        public Label LabelStatus
        {
            set { _lblstatus = value; }
        }
        public ProgressBar ProgressStatus
        {
            set { _progressStatus = value; }
        }

        public ConverteLaudos()
        {
            _pathapp = Configuracoes.PegaCaminhoApp();
            // The folder is built by appending "logs\\", which relies on the app path ending in a
            // separator.
            _logpath = Configuracoes.PegaCaminhoApp() + "logs\\";
            // The name is fixed once per instance from a 14-digit timestamp, so every log line
            // from one run goes into the same file.
            _logfile = "ConverteLaudos" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log";
        }

        internal override void Execute()
        {
            List<DocInfo> listadelaudos = new List<DocInfo>();
            int i = 0;
            try
            {
                if (_lblstatus != null)
                {
                    _lblstatus.Text = "Listando documentos para converter";
                }

                listadelaudos = Doc.ObterListaDeDocumentos();

                if (_progressStatus != null)
                {
                    // The range starts at 1 to match the counter i, which reaches 1 on the first
                    // document.
                    _progressStatus.Minimum = 1;
                    _progressStatus.Value = 1;
                    _progressStatus.Maximum = listadelaudos.Count;
                }
            
                foreach (DocInfo doc in listadelaudos)
                {
                    try
                    {
                        // Every document advances the counter, including skipped "RP" ones and
                        // failed ones, so with 3 documents the bar moves through 1, 2 and 3 and
                        // ends at Maximum.
                        i += 1;
                        if (_lblstatus != null)
                        {
                            _lblstatus.Text = "Convertendo documento : " + doc.IdDoc.ToString();
                        }
                        // Documents with service "RP" are not converted but still count toward
                        // progress.
                        if (doc.Servico != "RP")
                        {
                            ConverteToPDF(_pathrecebe,doc);
                        }

                        if (_progressStatus != null)
                        {
                            _progressStatus.Value = i;
                        }
                    }
                    catch (Exception ex)
                    {
                        // ConverteToPDF logs its own errors, so this mainly catches failures in
                        // updating the label or progress bar.
                        GravaLog("ConverteLaudos : ForEach " + ex.Message, true);
                    }
                }
                // apagar
                foreach (string file1 in Directory.GetFiles(_pathapp, "*.htm"))
                {
                    // These files are removed from the app directory, not the temp directory. If
                    // one delete throws, the outer catch logs it and the rest are left in place.
                    File.Delete(file1);
                };

            }
            catch (Exception ex)
            {
                GravaLog("ConverteLaudos : Execute " + ex.Message, true);
            }
        }

        /// <summary>
        /// Moves an existing file to "&lt;dir&gt;\\&lt;IdDoc&gt;.PDF". Unlike ConverteToPDF, this
        /// method inserts the separator itself.
        /// </summary>
        private void ConverteNomePDF(string pathdest, string arquivo, DocInfo doc)
        {
            try
            {
                string pathdestino = pathdest + "\\" + doc.IdDoc.ToString() + ".PDF";
                // File.Move throws if the destination exists, so any earlier file with the same ID
                // is removed first.
                if (File.Exists(pathdestino))
                {
                    File.Delete(pathdestino);
                }

                File.Move(arquivo, pathdestino);

                // arquivo sera renomeado
            }
            catch (Exception ex)
            {
                GravaLog("ConverteNomePDF - CLIENTE:" + doc.Cliente
                                    + " DOC:" + doc.Documento
                                    + " ID:" + doc.IdDoc.ToString()
                                    + " ERRO:" + ex.Message, true);
            }



        }


        /// <summary>
        /// Renders the page at the document's URL to PDF bytes and saves them as
        /// "&lt;pathdest&gt;&lt;IdDoc&gt;.PDF". Any error is logged with the client, document and
        /// ID and is not rethrown.
        /// </summary>
        private void ConverteToPDF(string pathdest, DocInfo doc)
        {
            // cria o arquivo pdf do doc
            try
            {
                // For example, pathdest "C:\\tmp\\" with IdDoc 42 gives "C:\\tmp\\42.PDF".
                string pathdestino = pathdest + doc.IdDoc.ToString() + ".PDF";
                if (File.Exists(pathdestino))
                {
                    // The old file is deleted before rendering, so a failed conversion leaves no
                    // stale PDF behind.
                    File.Delete(pathdestino);
                }

                // este é a biblioteca nova EXPERT PDF 

                ExpertPdf.HtmlToPdf.PdfConverter pdfConverter = new ExpertPdf.HtmlToPdf.PdfConverter(0, 0);
                // The page is sized to the content, fitted to the width and has no margins. Images
                // are not split across pages, and embedded JPEGs are recompressed at level 50.
                pdfConverter.PdfDocumentOptions.PdfCompressionLevel = ExpertPdf.HtmlToPdf.PdfCompressionLevel.AboveNormal;
                pdfConverter.PdfDocumentOptions.JpegCompressionEnabled = true;
                pdfConverter.PdfDocumentOptions.JpegCompressionLevel = 50;
                pdfConverter.PdfDocumentOptions.FitWidth = true;
                pdfConverter.PdfDocumentOptions.AutoSizePdfPage = true;
                pdfConverter.AvoidImageBreak = true;

                pdfConverter.PdfDocumentOptions.LeftMargin = 0;
                pdfConverter.PdfDocumentOptions.RightMargin = 0;
                pdfConverter.PdfDocumentOptions.TopMargin = 0;
                pdfConverter.PdfDocumentOptions.BottomMargin = 0;
                pdfConverter.LicenseKey = "YOUR_EXPERTPDF_LICENSE_KEY";

                // The URL is passed to the converter as stored, with no base path added.
                string url = doc.Url; // ja contem o link total do documento

                byte[] pdfBuffer = pdfConverter.GetPdfBytesFromUrl(url);
                File.WriteAllBytes(pathdestino, pdfBuffer);
                pdfBuffer = null;
            }
            catch (Exception ex)
            {
                GravaLog("ConverteToPDF - CLIENTE:" + doc.Cliente
                                    + " DOC:" + doc.Documento
                                    + " ID:" + doc.IdDoc.ToString()
                                    + " ERRO:" + ex.Message, true);
            }
            
        }

        // rotina para gravar o log

        private void GravaLog(string logexec, bool append)
        {
            // With append false, CreateText truncates the log. Every call in this class passes
            // true, so entries accumulate.
            try
            {
                // se nao existir cria o diretorio de log
                DirectoryInfo pasta = new DirectoryInfo(_logpath);
                // The logs folder is created on first use.
                if (!pasta.Exists) pasta.Create();

                // cria o nome do arquivo
                FileInfo log = new FileInfo(_logpath + _logfile);

                StreamWriter wlog = null;

                if (append)
                {
                    wlog = log.AppendText();
                }
                else
                {
                    wlog = log.CreateText();
                }

                // The using block disposes the writer even if WriteLine throws.
                using (wlog)
                {
                    wlog.WriteLine(logexec.ToString());
                    wlog.Flush();
                    wlog.Close();
                }
                log = null;

            }
            catch (Exception ex)
            {
                // A logging failure is shown to the user instead of being thrown, so it never
                // reaches the callers' catch blocks.
                MessageBox.Show(ex.Message);
            }
        }

    }
}
