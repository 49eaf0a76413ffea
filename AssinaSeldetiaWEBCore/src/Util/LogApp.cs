/*
 * Writes the application's logs: plain text to a fixed log file, and transaction or error records
 * both to the Log data class and to a daily XML file. GeraLogErro and GeraLogTransacao build a
 * LogInfo from the caller's login, hand it to Log.Incluir and then to GravaLogXML. GravaLogXML
 * appends one element per call to that day's file, creating the folder and file first when absent.
 * The text log's folder path is computed once, from Configuracoes.PegaCaminhoApp(), when the class
 * is first used.
 */
using System;
using System.Text;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore.DAO;
using System.Xml;
using System.IO;

namespace AssinaSeldetiaWEBCore.Util
{
    public static class LogApp
    {
        /// <summary>
        /// Writes the builder's text as one line to LOGPATH plus LOGFILE, appending when append is
        /// true and replacing the file otherwise; a failure is shown in a message box instead of
        /// being thrown, so the caller is not told of it.
        /// </summary>
        public static void GravaLog(ref StringBuilder logexec, bool append = true)
        {
            try
            {
                string arquivoLOG = LOGPATH + LOGFILE;
                DirectoryInfo dirinfo = new DirectoryInfo(LOGPATH);
                // The folder is created first because opening a file inside a missing folder
                // fails.
                if (!dirinfo.Exists) dirinfo.Create();
                FileInfo fi = new System.IO.FileInfo(arquivoLOG);
                System.IO.StreamWriter sw;
                if (append == true)
                {
                    sw = fi.AppendText();
                }
                else
                {
                    sw = fi.CreateText();
                }
                sw.WriteLine(logexec.ToString());
                sw.Flush();
                sw.Close();
                fi = null;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Grava o log XML no diretorio /Log a função que foi errada com as informações do cliente, certificado e log.
        /// </summary>
        /// <param name="login"></param>
        /// <param name="certificado"></param>
        /// <param name="arquivo"></param>
        /// <param name="erro"></param>
        public static void GeraLogErro(LoginInfo login, string certificado, string arquivo, string erro)
        {
            try
            {
                // A null certificate becomes empty, so the record and the XML attribute get a
                // string.
                if (certificado == null) { certificado = ""; }

                Log log = new Log();
                // Zero is passed as the first argument and the record type is ERRO; only the file
                // name part of arquivo is kept, so a full path is logged without its folders.
                LogInfo loginfo = new LogInfo(0, login.Id, DateTime.Now, certificado, Path.GetFileName(arquivo), "ERRO", erro);
                log.Incluir(loginfo);
                GravaLogXML(loginfo, login.Chave, certificado);
            }
            catch (Exception e)
            {
                // A failure in the data class or in the XML file is rethrown as a plain Exception
                // carrying the function name and the inner message.
                throw new Exception("Erro na função GeraLogErro :" + e.Message);
            }
        }
        /// <summary>
        /// Cria o Log de uma transação normal passando o Login do http, o certificado se houve e se teve algum erro mostra
        /// </summary>
        /// <param name="login"></param>
        /// <param name="certificado"></param>
        /// <param name="arquivo"></param>
        public static void GeraLogTransacao(LoginInfo login, string certificado, string arquivo)
        {
            try
            {
                Log log = new Log();
                // Unlike GeraLogErro, arquivo is stored as given, without Path.GetFileName. The
                // type is SIGN and the error text is empty, so the XML entry gets no msgerro
                // child.
                LogInfo loginfo = new LogInfo(0, login.Id, DateTime.Now, certificado, arquivo, "SIGN", "");
                log.Incluir(loginfo);
                GravaLogXML(loginfo, login.Chave, certificado);
            }
            catch (Exception)
            {
                // The rethrown exception carries only this fixed text, without the cause's
                // message.
                throw new Exception("Erro na função GeraLogTransacao");
            }
        }

        /// <summary>
        /// Appends one arquivo element for the record to that day's XML file, whose name holds the
        /// current date as eight digits (year, month, day), so each day gets its own file. The
        /// whole file is loaded and saved again on every call.
        /// </summary>
        private static void GravaLogXML(LogInfo log, string usuario, string certificado)
        {
            XmlDocument xmlDoc = new XmlDocument();

            string caminho = Configuracoes.PegaCaminhoApp() + "LOG";
            string nomearquivo = "Log_" + DateTime.Today.ToString("yyyyMMdd") + ".xml";

            DirectoryInfo dirinfo = new DirectoryInfo(caminho);
            if (!dirinfo.Exists)
            {
                dirinfo.Create();
            }
            // A missing file is seeded with an ISO-8859-1 declaration and an empty transacao root.
            // Close ends the open element, so the text loaded next is a complete document to
            // append to.
            if (!File.Exists(caminho + "\\" + nomearquivo))
            {
                TextWriter tw = new StringWriter();
                XmlTextWriter xmlTextWriter = new XmlTextWriter(tw);
                xmlTextWriter.Formatting = Formatting.Indented;
                xmlTextWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='ISO-8859-1'");

                xmlTextWriter.WriteStartElement("transacao");
                xmlTextWriter.Close();
                xmlDoc.LoadXml(tw.ToString());
                xmlDoc.Save(caminho + "\\" + nomearquivo);
            }

            xmlDoc.Load(caminho + "\\" + nomearquivo);
            // DocumentElement is the transacao root, so new entries follow the existing ones in
            // call order.
            XmlNode node = xmlDoc.DocumentElement;

            XmlElement nologxml = xmlDoc.CreateElement("arquivo");
            nologxml.SetAttribute("certificado", log.Certificado);
            nologxml.SetAttribute("tipo", log.Tipo);
            nologxml.SetAttribute("arquivo", log.Arquivo);
            // A DateTime.MinValue date is written as an empty attribute.
            nologxml.SetAttribute("data", SuporteXML.ConverterParaDateTimeXml(log.Data));

            // Only a non-blank error adds msgerro. Its text goes inside CDATA, so markup
            // characters in the message stay text instead of being parsed.
            if (!String.IsNullOrEmpty(log.Erro.Trim()))
            {
                XmlElement nomsgerro = xmlDoc.CreateElement("msgerro");
                nomsgerro.InnerXml = SuporteXML.FormataTextoXML(log.Erro);
                nologxml.AppendChild(nomsgerro);
            }
            node.AppendChild(nologxml);
            xmlDoc.Save(caminho + "\\" + nomearquivo);
        }

        private static string LOGFILE = "AssinaSeldeTiaWeb.log";
        /// <summary>
        /// This is evaluated once, at type initialization, and ends with a backslash, so GravaLog
        /// can append LOGFILE directly.
        /// </summary>
        private static string LOGPATH = Configuracoes.PegaCaminhoApp() + "LOG" + @"\";
    }
}
