/*
 * Signs a batch of PDF files with a PAdES signature made by the certificate in Cert. Execute
 * builds one security handler (the signing certificate as trusted storage, revocation collection,
 * an optional timestamp client), then, for each document, copies the source PDF into a temp
 * folder, adds and styles a signature, saves it in place, copies the result to the
 * signed-documents folder and deletes both the temp copy and the source. Callers must set
 * Certificado, ConfigInfo, LoginAtivo, LabelStatus, ProgressStatus and ListaDocumentoDTO before
 * calling Execute. Status lines go to the label and into _logexec, which LogApp.GravaLog receives
 * before and after the loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore.Util;
using SBCRLStorage;
using SBCustomCertStorage;
using SBPAdES;
using SBPDF;
using SBPDFSecurity;
using SBTSPClient;
using SBX509;
using SBX509Ext;

namespace AssinaSeldetiaWEBCore
{
    public class AssinaPDF_PAdES
    {
        /// <summary>
        /// Signing certificate. It is required before Execute, which stores it for the handler and
        /// reads its common name and subject alternative names for the signature text.
        /// </summary>
        private TElX509Certificate Cert;
        private DAO.LoginInfo _logininfo = new DAO.LoginInfo();
        private DAO.ConfigInfo _config = new DAO.ConfigInfo();
        /// <summary>
        /// Holds only the signing certificate, rebuilt on each Execute. It is the handler's
        /// certificate source and is also added to every validator as its trusted set.
        /// </summary>
        private TElMemoryCertStorage m_CertStorage = new TElMemoryCertStorage();
        private string _encryptPassword = "";
        /// <summary>
        /// Count of documents signed in the current Execute; it drives the progress bar and the
        /// final status message.
        /// </summary>
        private int _contador;
        private string _pathAssinados = Configuracoes.GetPathAssinados();
        /// <summary>
        /// Accumulates every status line written by SetStatus across the run.
        /// </summary>
        private StringBuilder _logexec = new StringBuilder();
        private List<DAO.DocumentoDTO> listaDocumentoDTO = new List<DAO.DocumentoDTO>();
        private Label _lblStatus;
        private ProgressBar _progressStatus;
        /// <summary>
        /// Its certificates and OCSP responses are handed to each certificate validator in
        /// handler_OnCertValidatorPrepared.
        /// </summary>
        private TElPDFPublicKeyRevocationInfo m_LocalRevInfo = new TElPDFPublicKeyRevocationInfo();
        /// <summary>
        /// CRLs handed to each certificate validator as already known.
        /// </summary>
        private TElMemoryCRLStorage        m_KnownCRLs = new TElMemoryCRLStorage();
        private TElMemoryCertStorage       m_TrustedCerts = new TElMemoryCertStorage();
        private TElPDFPublicKeyRevocationInfo m_DocRevInfo = new TElPDFPublicKeyRevocationInfo();
        /// <summary>
        /// Configured and attached to the handler only when timestamping is enabled in the
        /// configuration.
        /// </summary>
        private SBHTTPTSPClient.TElHTTPTSPClient m_TspClient = new SBHTTPTSPClient.TElHTTPTSPClient();
        private SBHTTPSClient.TElHTTPSClient    m_HttpClient = new SBHTTPSClient.TElHTTPSClient();

        public TElX509Certificate Certificado { get { return Cert; } set { Cert = value; } }
        public DAO.LoginInfo LoginAtivo { get { return _logininfo; } set { _logininfo = value; } }
        public DAO.ConfigInfo ConfigInfo { get { return _config; } set { _config = value; } }

        public ProgressBar ProgressStatus { get { return _progressStatus; } set { _progressStatus = value; } }
        public Label LabelStatus { get { return _lblStatus; } set { _lblStatus = value; } }
        public List<DAO.DocumentoDTO> ListaDocumentoDTO { set { listaDocumentoDTO = value; } get { return listaDocumentoDTO; } }
        public string SenhaCertificadoPDF { set { _encryptPassword = value; } get { return _encryptPassword; } }

        /// <summary>
        /// Signs every document in listaDocumentoDTO in list order. An encrypted or already-signed
        /// PDF makes the method show a message and return at once, so later documents stay
        /// unsigned. Other failures show a message box and are rethrown wrapped as "Erro: ...".
        /// </summary>
        public void Execute()
        {
            // Initialize the product
            SBPDF.__Global.Initialize();
            SBPAdES.__Global.Initialize();
            SBPDFSecurity.__Global.Initialize();
            // Registers the HTTP factories for CRL retrieval, OCSP and certificate retrieval, so
            // the handler can fetch revocation data over HTTP when it collects it.
            SBHTTPCRL.__Global.RegisterHTTPCRLRetrieverFactory();
            SBHTTPOCSPClient.__Global.RegisterHTTPOCSPClientFactory();
            SBHTTPCertRetriever.__Global.RegisterHTTPCertificateRetrieverFactory();

            // Local transport used only by the timestamp client; proxy settings from the
            // configuration are applied to it below.
            SBHTTPSClient.TElHTTPSClient httpClient = new SBHTTPSClient.TElHTTPSClient();

            TElPDFAdvancedPublicKeySecurityHandler handler = new TElPDFAdvancedPublicKeySecurityHandler();

            SetStatus("Carregando Certificado.", true);

            // Clearing first keeps repeated Execute calls from piling up certificates, so the
            // storage holds exactly the current signing certificate.
            m_CertStorage.Clear();
            m_CertStorage.Add(Cert, true);
            handler.CertStorage = m_CertStorage;
            handler.DeepValidation = true;

            handler.PAdESSignatureType = TSBPAdESSignatureType.pastBasic;

            handler.CustomName = "Adobe.PPKMS";
            
            handler.AutoCollectRevocationInfo = true;
            handler.IgnoreChainValidationErrors = false;

            // Hooks the validator-prepared event on this new handler, so every validation it runs
            // gets the trusted certificate and the known revocation data.
            PrepareValidation(handler);

            SetStatus("Configurando Assinatura.", true);

            #region TimeStamping
            if (_config.UsaCarimboTempo)
            {
                if (_config.UsarProxy)
                {
                    httpClient.HTTPProxyHost = _config.ProxyUrl;
                    // A port of 0 is treated as "not configured" and leaves the client's own port
                    // setting untouched.
                    if(_config.ProxyPorta != 0) 
                    {
                        httpClient.HTTPProxyPort = _config.ProxyPorta ;                      
                    }
                    if (_config.ProxyAutenticacao)
                    {
                        httpClient.HTTPProxyUsername = _config.ProxyUsuario;
                        httpClient.HTTPProxyPassword = _config.ProxySenha;
                    }
                }
                // The TSP client sends its requests through the proxy-configured httpClient built
                // above.
                m_TspClient.HTTPClient = httpClient;
                m_TspClient.URL = _config.CarimboTempoUrl;
                m_TspClient.HashAlgorithm = 28929;
                handler.TSPClient = m_TspClient;
            }
            else
                handler.TSPClient = null;
            #endregion

            #region Assina Documentos
            try
            {

                // The output folder is created on demand, so the first run on a machine works
                // without setup.
                if (!Directory.Exists(_pathAssinados))
                    Directory.CreateDirectory(_pathAssinados);

                // Scratch folder "TMP\" under the system temp path. Each document is signed in a
                // copy here, never in its source location.
                string tmpFolder = Path.GetTempPath() + @"TMP\";

                if (!System.IO.Directory.Exists(tmpFolder))
                    Directory.CreateDirectory(tmpFolder);

                // Progress runs from 0 to the document count and advances by one after each
                // document is saved successfully.
                _contador = 0;
                _progressStatus.Minimum = 0;
                _progressStatus.Value = 0;
                _progressStatus.Maximum = listaDocumentoDTO.Count;

                LogApp.GravaLog(ref _logexec, false);
                foreach (DAO.DocumentoDTO doc in listaDocumentoDTO)
                {
                    // The source path is the temp directory plus the document code plus ".PDF".
                    // For example, code "123" gives "<tempdir>123.PDF", and file.Name "123.PDF" is
                    // reused for both the scratch copy and the output file.
                    FileInfo file = new FileInfo(Configuracoes.GetPathTempdir() + doc.CodigoDocumento + ".PDF");

                    this.SetStatus("Assinando Documento \"" + file.Name + "\"", true);

                    string newFile = tmpFolder + file.Name;
                    // Overwrite is enabled so a copy left in the scratch folder by an earlier
                    // interrupted run is replaced, not rejected.
                    File.Copy(file.FullName, newFile, true);

                    // Opened read-write because pdfDoc.Close(true) later writes the signed
                    // document back into this same stream.
                    FileStream inStream = new FileStream(newFile, FileMode.Open, FileAccess.ReadWrite);
                    TElPDFDocument pdfDoc = new TElPDFDocument();
                    pdfDoc.OwnActivatedSecurityHandlers = true;
                    pdfDoc.Open(inStream);
                    // Returning here leaves Execute entirely. Documents already signed stay in the
                    // output folder, while the final status and the closing GravaLog call are
                    // skipped.
                    if (pdfDoc.Encrypted)
                    {
                        inStream.Close();
                        MessageBox.Show("O documento está protegido por senha e não pode ser assinado.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    // Same early exit for a PDF that already carries a signature.
                    if (pdfDoc.Signed)
                    {
                        inStream.Close();
                        MessageBox.Show("O documento contem uma assinatura digital e não pode ser protegido por senha.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    // AddSignature returns the new signature's index, which is needed to fetch the
                    // signature object for configuration.
                    int newSigIdx = pdfDoc.AddSignature();
                    TElPDFSignature sig = pdfDoc.get_Signatures(newSigIdx);
                    sig.Handler = handler;

                    sig.AuthorName = Cert.SubjectName.CommonName;
                    // Null or empty configuration values both become "", so sig.Reason holds a
                    // string when it is searched in the serial-number branch.
                    sig.Reason = string.IsNullOrEmpty(_config.AssinaturaMotivo) ? "" : _config.AssinaturaMotivo;
                    sig.Location = string.IsNullOrEmpty(_config.AssinaturaLocal) ? "" : _config.AssinaturaLocal;
                    sig.SigningTime = DateTime.UtcNow;
                    
                    // A certified signature forces visibility and SignatureType 2. When
                    // AssinaturaVisivel is false, the else branch below sets Invisible back to
                    // true.
                    if (_config.AssinaturaCertificada)
                    {
                        sig.Invisible = false;
                        sig.SignatureType = 2;
                    }


                    #region ASSINATURA VISIVEL
                    if (_config.AssinaturaVisivel)
                    {
                        sig.Invisible = false;

                        sig.WidgetProps.BackgroundStyle = TSBPDFWidgetBackgroundStyle.pbsNoBackground;

                        #region Campos Customizados
                        // With AssCustom "S", the default widget text is hidden and replaced by
                        // one line per field named in AssCustomFields.
                        if (_config.AssCustom == "S")
                        {
                            #region POSICIONAMENTO PEI 5.5
                            // A personalised layout takes fixed position, size and font sizes from
                            // the configuration. Otherwise the position is automatic, the box is
                            // 260 by 80, and the font sizes are fixed at 8, 9, 7 and 5.
                            if (_config.AssinaturaPersonalizada)
                            {
                                sig.WidgetProps.AutoSize = false;
                                sig.WidgetProps.AutoPos = false;
                                sig.WidgetProps.AutoFontSize = false;

                                sig.WidgetProps.OffsetX = _config.AssinaturaPosX;
                            
                                sig.WidgetProps.OffsetY = _config.AssinaturaPosY;
                                            
                                sig.WidgetProps.Width = _config.AssinaturaLargura;
                            
                                sig.WidgetProps.Height = _config.AssinaturaAltura;
                                            
                                sig.WidgetProps.TimestampFontSize = _config.AssFonteTimeStamp;
                                            
                                sig.WidgetProps.TitleFontSize = _config.AssFonteTitulo;
                                            
                                sig.WidgetProps.SectionTitleFontSize = _config.AssFonteSubtitulo;
                                
                                sig.WidgetProps.SectionTextFontSize = _config.AssFonteTexto;
                            }
                            else
                            {
                                sig.WidgetProps.AutoPos = true;
                                sig.WidgetProps.AutoFontSize = false;
                                sig.WidgetProps.TimestampFontSize = 8;
                                sig.WidgetProps.TitleFontSize = 9;
                                sig.WidgetProps.SectionTitleFontSize = 7;
                                sig.WidgetProps.SectionTextFontSize = 5;
                                sig.WidgetProps.Width = 260;
                                sig.WidgetProps.Height = 80;
                            }
                            #endregion
                            
                            string customdata = string.Empty;
                            string retorno = string.Empty;

                            string customURL = "";
                            sig.WidgetProps.HideDefaultText = true;
                            double xInicio = 10;
                            double fontSize = 7; 
                            // Fields are ';'-separated. For example,
                            // "FCertificate.SubjectName.CommonName;FCertificate.SerialNumber"
                            // yields two entries, each passed to getCustomData.
                            string[] arrayCampos = _config.AssCustomFields.Split(';');

                            if (arrayCampos.Contains("URL de Validação"))
                            {
                                // GeraString writes a status into customURL and an identifier into
                                // retorno. Any status other than "OK" closes the stream, deletes
                                // the scratch copy and throws the status as the message, which the
                                // outer catch shows and rethrows.
                                Cripto.Cripto.GeraString(doc.Cliente, doc.CodigoDocumento, ref customURL, ref retorno);
                                if(customURL != "OK")
                                {
                                    inStream.Close();
                                    File.Delete(newFile);
                                    throw new Exception(customURL);
                                }
                            }
                        
                            double totalcampos = arrayCampos.Length;
                            // Lines start at offset 8 and step by 8.
                            double yPos = 8;
                            
                            // The loop runs backwards, so the last listed field gets offset 8 and
                            // the first gets the largest. With three fields, the third is at 8,
                            // the second at 16 and the first at 24.
                            for (int intCount = arrayCampos.Length - 1; intCount > -1; intCount--)
                            {
                                string cstadata = arrayCampos[intCount];
                                customdata = getCustomData(Cert, cstadata);

                                // Lines for a CommonName field use size 9, and all other lines use
                                // size 8.
                                if(cstadata.Contains("CommonName"))
                                    fontSize = 9;
                                else
                                    fontSize = 8;
                                // When the reason already contains that phrase, the "SERIAL :"
                                // prefix is replaced by the whole reason. With reason "Assinado
                                // digitalmente pelo certificado" and serial text X, the line and
                                // the new sig.Reason both become "Assinado digitalmente pelo
                                // certificadoX".
                                if (cstadata.Contains("SerialNumber"))
                                    if(sig.Reason.Contains("Assinado digitalmente pelo certificado"))
                                    {
                                        customdata = customdata.Replace("SERIAL :", sig.Reason);
                                        sig.Reason = customdata;                                        
                                    }
                                // getCustomData returns "" for this field name, so the line is
                                // built here from the shortened verification address that carries
                                // retorno as its id.
                                if (cstadata.Contains("URL de Validação"))
                                {
                                    AssinaSeldeTiaCore.UrlShortener url = new AssinaSeldeTiaCore.UrlShortener();
                                    string urlPagina = "http://verify.example/?id=" + retorno;

                                    string shortURL = url.GetShortURL(urlPagina);
                                    customdata = "URL de validacao: " + shortURL;
                                }
                                // Every custom line is placed at x = 10 with the current offset
                                // and font size.
                                sig.WidgetProps.CustomText.Add(
                                                               customdata,
                                                               xInicio,
                                                               yPos,
                                                               fontSize);
                                totalcampos++;
                                yPos += 8;
                            }
                        }
                        #endregion
                        else
                        {
                            #region POSICIONAMENTO PADRAO
                            // Same sizing rules as the custom-fields branch, but the library's
                            // default signature text stays visible.
                            if (_config.AssinaturaPersonalizada)
                            {
                                sig.WidgetProps.AutoSize = false;
                                sig.WidgetProps.AutoPos = false;
                                sig.WidgetProps.AutoFontSize = false;

                                sig.WidgetProps.OffsetX = _config.AssinaturaPosX;

                                sig.WidgetProps.OffsetY = _config.AssinaturaPosY;

                                sig.WidgetProps.Width = _config.AssinaturaLargura;

                                sig.WidgetProps.Height = _config.AssinaturaAltura;

                                sig.WidgetProps.TimestampFontSize = _config.AssFonteTimeStamp;

                                sig.WidgetProps.TitleFontSize = _config.AssFonteTitulo;

                                sig.WidgetProps.SectionTitleFontSize = _config.AssFonteSubtitulo;

                                sig.WidgetProps.SectionTextFontSize = _config.AssFonteTexto;
                            }
                            else
                            {
                                sig.WidgetProps.AutoSize = false;
                                sig.WidgetProps.AutoPos = true;
                                sig.WidgetProps.AutoFontSize = false;
                                sig.WidgetProps.TimestampFontSize = 8;
                                sig.WidgetProps.TitleFontSize = 9;
                                sig.WidgetProps.SectionTitleFontSize = 7;
                                sig.WidgetProps.SectionTextFontSize = 5;
                                sig.WidgetProps.Width = 260;
                                sig.WidgetProps.Height = 80;
                            }
                            #endregion
                        }
                                                
                        // The caption is built from the certificate's subject alternative names.
                        // RetornaResponsavel returns "" when no entry matches, which leaves just
                        // "Assinado por: ".
                        sig.WidgetProps.SignerCaption = "Assinado por: " + RetornaResponsavel(Cert.Extensions.SubjectAlternativeName);

                        // 0 selects the first page, 1 the last (PageInfoCount - 1) and 2 every
                        // page. Any other value leaves the page at the signature's own setting.
                        if (_config.AssinaturaPagina == 0) // primeira pagina
                            sig.Page = 0;
                        else if (_config.AssinaturaPagina == 1) // ultima pagina
                            sig.Page = pdfDoc.PageInfoCount - 1;
                        else if(_config.AssinaturaPagina == 2) // todas as paginas
                            sig.WidgetProps.ShowOnAllPages = true;
                    }
                        #endregion
                    else
                    {
                        sig.Invisible = true;
                    }

                    try
                    {
                        // Closing with true writes the signed PDF into inStream, meaning the
                        // scratch file. This must happen before that file is copied to the output
                        // folder.
                        pdfDoc.Close(true);
                        pdfDoc = null;

                        string fileToSave = _pathAssinados + file.Name;

                        // The signed file overwrites any earlier file of the same name in the
                        // output folder.
                        File.Copy(newFile, fileToSave, true);

                        #region Log de Transacao
                        LogApp.GeraLogTransacao(_logininfo, Cert.SubjectName.CommonName, file.Name);
                        #endregion Log de Transacao

                        _contador++;

                        _progressStatus.Value = _contador;
                    }
                    catch (Exception error)
                    {
                        LogApp.GeraLogErro(_logininfo, Cert.SubjectName.CommonName, file.Name, error.Message);
                        // The outer catch wraps the error again, so the message it shows and
                        // rethrows reads "Erro: Erro: <original message>".
                        throw new Exception("Erro: " + error.Message);
                    }
                    finally
                    {
                        // Runs on success and on failure, so the scratch copy and the source PDF
                        // are deleted either way.
                        inStream.Close();
                        File.Delete(newFile);
                        File.Delete(file.FullName);
                    }
                }
                SetStatus(_contador.ToString() + " Documentos Assinados com sucesso.", true);
                
                LogApp.GravaLog(ref _logexec, true);
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, "Erro");
                throw new Exception("Erro: " + error.Message);
            }
            #endregion Assina Documentos
        }

        /// <summary>
        /// Maps a fixed set of field names to labelled certificate values, for example
        /// "FCertificate.ValidTo" gives "Válido até : dd/MM/yyyy HH:mm:ss". Names must match
        /// exactly, and any other name, including "URL de Validação", yields "".
        /// </summary>
        private string getCustomData(TElX509Certificate Cert, string cstdata)
        {
            #region Pega Campos
            if (cstdata == "FCertificate.SubjectName.CommonName")
                return Cert.SubjectName.CommonName;
            else if (cstdata == "FCertificate.SubjectName.Country")
                return "PAIS  : " + Cert.SubjectName.Country;
            else if (cstdata == "FCertificate.SubjectName.EmailAddress")
                return "Email : " + Cert.SubjectName.EMailAddress;
            else if (cstdata == "FCertificate.SubjectName.Organization")
                return Cert.SubjectName.Organization;
            else if (cstdata == "FCertificate.SubjectName.OrganizationUnit")
                return Cert.SubjectName.OrganizationUnit;
            else if (cstdata == "FCertificate.SerialNumber")
                return "SERIAL :" + SBUtils.__Global.BinaryToString(Cert.SerialNumber);
            else if (cstdata == "FCertificate.ValidFrom")
                return "Válido de  : " + Cert.ValidFrom.ToString("dd/MM/yyyy HH:mm:ss");
            else if (cstdata == "FCertificate.ValidTo")
                return "Válido até : " + Cert.ValidTo.ToString("dd/MM/yyyy HH:mm:ss");
            return "";
            #endregion Pega Campos
        }

        /// <summary>
        /// Deletes the file when it exists, then recreates it empty only when action is "CREATE",
        /// so any other action just removes it. Errors are rethrown with an "ArquivoControle "
        /// prefix.
        /// </summary>
        private void ArquivoControle(string DestinationFileControle, string action)
        {
            try
            {
                if (File.Exists(DestinationFileControle))
                    File.Delete(DestinationFileControle);
                if (action == "CREATE")
                {
                    TextWriter writeLogControle = File.CreateText(DestinationFileControle);
                }
            }
            catch (Exception error)
            {
                throw new Exception("ArquivoControle " + error.Message);
            }
        }

        /// <summary>
        /// Shows the message on the label and appends it as a line to _logexec.
        /// </summary>
        public void SetStatus(string newStatus, bool append)
        {
            _lblStatus.Text = newStatus;
            _logexec.AppendLine(newStatus);
        }

        /// <summary>
        /// Runs each time the handler prepares a validator. It adds the signing certificate as
        /// trusted plus the local certificates, CRLs and OCSP responses. An OCSP response that
        /// fails to load is skipped so the others can still be added.
        /// </summary>
        void handler_OnCertValidatorPrepared(object Sender, ref SBCertValidator.TElX509CertificateValidator CertValidator, TElX509Certificate Cert)
        {
            CertValidator.AddTrustedCertificates(m_CertStorage);
            CertValidator.AddKnownCertificates(m_LocalRevInfo.Certificates);
            CertValidator.AddKnownCRLs(m_KnownCRLs);
            for (int i = 0; i < m_LocalRevInfo.OCSPResponseCount; i++)
            {
                SBOCSPClient.TElOCSPResponse resp = new SBOCSPClient.TElOCSPResponse();
                try
                {
                    byte[] LoadArray = m_LocalRevInfo.get_OCSPResponses(i);
                    resp.Load(LoadArray, 0, LoadArray.Length);
                    CertValidator.AddKnownOCSPResponses(resp);
                }
                catch (Exception)
                {
                }
            }
            CertValidator.ForceCompleteChainValidationForTrusted = false;

        }


        /// <summary>
        /// Clears m_TrustedCerts and subscribes the validator-preparation callback on the given
        /// handler. Execute calls it once for each handler it creates.
        /// </summary>
        private void PrepareValidation(TElPDFAdvancedPublicKeySecurityHandler handler)
        {
            m_TrustedCerts.Clear();
            handler.OnCertValidatorPrepared += new TSBPDFCertValidatorPreparedEvent(handler_OnCertValidatorPrepared);
        }

        /// <summary>
        /// Scans the subject alternative names for otherName entries with OID "2.16.76.1.3.2" and
        /// turns the entry's value bytes into characters via hex and back. If several entries
        /// match, the last one wins. With none it returns "".
        /// </summary>
        private string RetornaResponsavel(TElAlternativeNameExtension Ext)
        {
            TElGeneralNames content = Ext.Content;
            TElGeneralName gname = null;
            string strAlerN = "";
            string hexAllerN = "";
            
            for (int i = 0; i <= content.Count - 1; i ++)
            {
                gname = content.get_Names(i);
                if (gname.NameType == TSBGeneralName.gnOtherName &&
                    SBStrUtils.__Global.OIDToStr(gname.OtherName.OID) == "2.16.76.1.3.2")
                {
                    hexAllerN = BuildHexString(
                                           gname.OtherName.Value);
                    strAlerN = HexToASCII(hexAllerN);
                }
            }
            return strAlerN;
        }

        /// <summary>
        /// Writes each byte as lowercase hex without padding, followed by a space. For example
        /// {0x41, 0x0A} gives "41 a ", and null gives "".
        /// </summary>
        private static string BuildHexString(byte[] St)
        {
            int i;
            string result;
            
            if (St == null)
            {
                result = "";
                return result;
            }
            result = "";
            for (i = 0; i <= St.Length-1; i++)
            {
                result = result + St[i].ToString("x") + " ";
            }
            return result;
        }

        /// <summary>
        /// Reverses BuildHexString: it splits on spaces, skips blank pieces and turns each hex
        /// value into the character with that code point. "41 a " gives "A\n", so each byte becomes
        /// the character of the same code.
        /// </summary>
        public string HexToASCII(string hexa)
        {
            string[] hexaArray = hexa.Split(' ');
            string asciiString = "";
            string valor = "";

            foreach (string valorHexa in hexaArray)
            {
                if (valorHexa.Trim() == "")
                    continue;

                valor = char.ConvertFromUtf32(Convert.ToInt32(valorHexa, 16));
                asciiString += valor;
            }

            return asciiString;
        }
    }
}
