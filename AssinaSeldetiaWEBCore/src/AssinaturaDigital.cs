namespace AssinaSeldetiaWEBCore
{
    using System;
    using System.IO;
    using AssinaSeldetiaWEBCore.DAO;
    using SBCustomCertStorage;
    using SBHTTPSClient;
    using SBHTTPTSPClient;
    using SBPGPKeys;
    using SBX509;
    using SBXMLAdESIntf;
    using SBXMLCore;
    using SBXMLSec;
    using SBXMLSig;
    using SBXMLTransform;

    /// <summary>
    /// Signs one element of an XML document as an enveloped XAdES signature. The key comes from the
    /// given certificate, or from the file set in KeyFile when the certificate has no private key.
    /// </summary>
    public class AssinaturaDigital
    {
        private string _keyfile = "";
        private string _passphrase = "";

        /// <summary>
        /// KeyFile and Passphrase are write-only. They are read only when the certificate passed to
        /// Assinar has no private key.
        /// </summary>
        public string KeyFile
        {
            set { _keyfile = value; }
        }

        public string Passphrase
        {
            set { _passphrase = value; }
        }

        /// <summary>
        /// Overwrites SL_FORMATO with "XSIGN" and signs SL_TEXTO in place; both elements are
        /// expected in FXMLDocument. Returns true on success and throws otherwise.
        /// </summary>
        public bool Assinar(ref TElXMLDOMDocument FXMLDocument, string RefUri, TElX509Certificate Certificate, ConfigInfo config)
        {
            TElXMLSigner Signer = null;
            TElXAdESSigner XAdESSigner = null;

            TElXMLKeyInfoRSAData RSAKeyData = null;

            TElXMLKeyInfoX509Data X509KeyData = null;
            TElXMLKeyInfoPGPData PGPKeyData = null;

            FileStream filestream;

            TElXMLDOMNode nn, n = null;
            TElXMLReferenceList References;
            TElXMLReference RefIDToSign;
            TElHTTPSClient TSPHTTPSClient = null;
            TElHTTPTSPClient HTTPTSPClient = null;
            TElMemoryCertStorage storage;
            // Selected is never changed, so the XAdES branch below always runs.
            bool Selected = true;

            storage = new TElMemoryCertStorage();

            // Gera uma lista de referencias na ordem inversa que os dados originais sao encontrados (do mais profundo pro mais raso no
            // caminho da raiz).
            References = new TElXMLReferenceList();
            // Setando XSIGN, que e' a especie do documento

            TElXMLDOMElement xsignNode = (TElXMLDOMElement)FXMLDocument.FindNode("SL_FORMATO", true);
            xsignNode.InnerXML = "XSIGN";

            n = FXMLDocument.FindNode("SL_TEXTO", true);

            RefIDToSign = new TElXMLReference();
            RefIDToSign.URINode = n;
            TElXMLDOMElement el = (TElXMLDOMElement)n;
            // The reference URI is the element's own Id if it has one. It is "" when the element
            // is the document root. Otherwise a random numeric Id is written to the element first.
            if (el.GetAttribute("Id") != "")
                RefIDToSign.URI = "#" + el.GetAttribute("Id");
            else
            {
                if (el.ParentNode is TElXMLDOMDocument)
                    // the signed element is the document root
                    RefIDToSign.URI = "";
                else
                {
                    // The random Id is stored on the element so the "#" reference can resolve it
                    // when the signature is verified. An XML Id may not start with a digit.
                    el.SetAttribute("Id", "ID" + SBStrUtils.__Global.IntToStr(SBRandom.__Global.SBRndGenerate(uint.MaxValue)));
                    RefIDToSign.URI = "#" + el.GetAttribute("Id");
                }
            }
            // The enveloped transform keeps the signature out of its own digest, since the
            // signature is saved inside the signed element.
            RefIDToSign.TransformChain.Add(new TElXMLEnvelopedSignatureTransform());

            References.Add(RefIDToSign);

            // Cria o objeto signer, que e' o objeto que realiza o trabalho
            Signer = new TElXMLSigner();
            try
            {
                // Configura a assinatura. Aqui define-se o padrao "Enveloped", o tipo e o metodo de geracao da assinatura digital,
                // o algoritmo de canonicalizacao, as referencias desta assinatura, o nome da chave em questao, e se a chave publica
                // da assinatura sera inclusa ou nao.
                Signer.SignatureType = 4;
                Signer.CanonicalizationMethod = 1;
                Signer.SignatureMethodType = 0;
                Signer.SignatureMethod = 2;
                Signer.MACMethod = 1;
                Signer.References = References;
                Signer.KeyName = "";
                Signer.IncludeKey = true;

                // Aqui inicia-se o tratamento da chave usada pra assinar. Usa-se o certificado informado se ele tiver chave privada;
                // caso contrario tenta-se carregar o arquivo de chave como chave RSA, como certificado X.509 ou como chave PGP.
                TElX509Certificate xCert = Certificate;
                // A null certificate, or one without a private key, falls through to loading the
                // KeyFile.
                if ((xCert != null) && xCert.PrivateKeyExists)
                {
                    X509KeyData = new TElXMLKeyInfoX509Data(false);
                    X509KeyData.Certificate = xCert;
                    X509KeyData.IncludeKeyValue = false;
                    X509KeyData.IncludeDataParams = 8;
                    Signer.KeyData = X509KeyData;
                }
                else
                {
                    RSAKeyData = new TElXMLKeyInfoRSAData(true);
                    RSAKeyData.RSAKeyMaterial.Passphrase = "";
                    X509KeyData = new TElXMLKeyInfoX509Data(true);
                    PGPKeyData = new TElXMLKeyInfoPGPData(true);
                    X509KeyData.IncludeKeyValue = false;
                    X509KeyData.IncludeDataParams = 8;

                    try
                    {
                        filestream = new FileStream(_keyfile, FileMode.Open, FileAccess.Read);
                    }
                    catch (Exception ex)
                    {
                        // Open failures are rethrown with only the message, prefixed by "Error: ".
                        throw new Exception("Error: " + ex.Message);
                    }

                    // Formats are tried in order: RSA secret key, X.509 certificate, PGP secret
                    // key. Each later attempt rewinds the stream first, and a failed RSA load is
                    // ignored so the next format can be tried.
                    try
                    {
                        RSAKeyData.RSAKeyMaterial.LoadSecret(filestream, 0);
                    }
                    catch (Exception)
                    {
                    }

                    if (!RSAKeyData.RSAKeyMaterial.SecretKey)
                    {
                        filestream.Position = 0;
                        // Passphrase applies only to PEM and PFX certificate files. RSA and PGP
                        // keys are loaded with "".
                        LoadCertificate(filestream, _passphrase, X509KeyData);
                    }

                    // PGP is tried only when neither an RSA public key nor a certificate was
                    // loaded.
                    if (!RSAKeyData.RSAKeyMaterial.PublicKey && X509KeyData.Certificate == null)
                    {
                        filestream.Position = 0;
                        PGPKeyData.SecretKey = new TElPGPSecretKey();
                        PGPKeyData.SecretKey.Passphrase = "";
                        try
                        {
                            ((TElPGPSecretKey)(PGPKeyData.SecretKey)).LoadFromStream(filestream);
                        }
                        catch (Exception)
                        {
                            PGPKeyData.SecretKey = null;
                        }
                    }

                    filestream.Close();


                    // If more than one key loaded, the RSA secret key wins, then the certificate,
                    // then PGP. With none, "Chave não carregada." is thrown.
                    if (RSAKeyData.RSAKeyMaterial.SecretKey)
                        Signer.KeyData = RSAKeyData;
                    else
                        if (X509KeyData.Certificate != null)
                            Signer.KeyData = X509KeyData;
                        else
                            if (PGPKeyData.SecretKey != null)
                                Signer.KeyData = PGPKeyData;
                            else
                                throw new Exception("Chave não carregada.");
                }

                // Caso seja assinatura XAdeS ....
                if (Selected)
                {
                    XAdESSigner = new TElXAdESSigner();

                    Signer.XAdESProcessor = XAdESSigner;


                    // seta a versao da XAdES
                    XAdESSigner.XAdESVersion = 3;

                    XAdESSigner.PolicyId.SigPolicyId.IdentifierQualifier = 1;

                    // Caso a configuracao peca carimbo de tempo...
                    if (config.UsaCarimboTempo)
                    {
                        // Configura o cliente
                        HTTPTSPClient = new TElHTTPTSPClient();
                        // The timestamp request goes over this HTTPS client to
                        // config.CarimboTempoUrl. With IgnoreTimestampFailure false, a failed
                        // timestamp makes the signing fail.
                        TSPHTTPSClient = new TElHTTPSClient();
                        HTTPTSPClient.HTTPClient = TSPHTTPSClient;
                        HTTPTSPClient.URL = config.CarimboTempoUrl;

                        // Especifica o hash que o aplicativo usara para firmar a assinatura...
                        HTTPTSPClient.HashAlgorithm = 28929;

                        // Define como o cliente retornara a resposta...
                        XAdESSigner.TSPClient = HTTPTSPClient;

                        // ...e se abortar caso o cliente nao retorne resposta...
                        XAdESSigner.IgnoreTimestampFailure = false;
                    }


                    // Especifica quais dos certs em signingCertificate vai utilizar...
                    if (X509KeyData.Certificate != null)
                        storage.Add(X509KeyData.Certificate, false);
                    XAdESSigner.SigningCertificates = storage;
                    // The local clock time is recorded as the signing time.
                    XAdESSigner.SigningTime = System.DateTime.Now;
                    // Gere uma assinatura XadES. Depois do metodo proceder normalmente...
                    XAdESSigner.Generate();
                }

                // Atualiza o digest das referencias, gera a assinatura, codifica e salva os membros do documento recem adicionados ao FXMLDocument.

                Signer.UpdateReferencesDigest();

                // GenerateSignature signs the reference list holding the digests, so it has to
                // follow UpdateReferencesDigest.
                Signer.GenerateSignature();
                // An empty prefix writes the signature elements without a namespace prefix.
                Signer.Signature.SignaturePrefix = "";
                nn = n;
                // When the signed node is the document itself, the signature is saved under its
                // root element.
                if (nn is TElXMLDOMDocument)
                    nn = ((TElXMLDOMDocument)nn).DocumentElement;

                try
                {
                    Signer.Save(ref nn);
                }
                catch (Exception ex)
                {
                    // Save failures are rethrown with the message and stack trace in the text.
                    throw new Exception(string.Format("Falha ao gravar dados assinados. ({0},{1})", ex.Message, ex.StackTrace));
                }
                return true;
            }
            finally
            {
                // Runs on success and on failure alike.
                Signer.Dispose();
                if (XAdESSigner != null)
                    XAdESSigner.Dispose();

                if (HTTPTSPClient != null)
                    HTTPTSPClient.Dispose();

                if (X509KeyData != null)
                    X509KeyData.Dispose();

                if (PGPKeyData != null)
                    PGPKeyData.Dispose();

            }
        }


        /// <summary>
        /// Fills X509KeyData.Certificate from the stream using the detected format. For an unknown
        /// format or any load error, the certificate is disposed and set to null, which the caller
        /// reads as "no certificate".
        /// </summary>
        private void LoadCertificate(FileStream F, string Password, TElXMLKeyInfoX509Data X509KeyData)
        {
            X509KeyData.Certificate = new TElX509Certificate();
            try
            {
                int Format = TElX509Certificate.DetectCertFileFormat(F);
                // Format detection reads the stream, so it is rewound before loading.
                F.Position = 0;
                switch (Format)
                {
                    case 1:
                        X509KeyData.Certificate.LoadFromStream(F, 0);
                        break;
                    case 2:
                        X509KeyData.Certificate.LoadFromStreamPEM(F, Password, 0);
                        break;
                    case 3:
                        X509KeyData.Certificate.LoadFromStreamPFX(F, Password, 0);
                        break;
                    default:
                        X509KeyData.Certificate.Dispose();
                        X509KeyData.Certificate = null;
                        break;
                }
            }
            catch
            {
                X509KeyData.Certificate.Dispose();
                X509KeyData.Certificate = null;
            }
        }
    }
}
