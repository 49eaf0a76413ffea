/*
 * A Windows Forms dialog for choosing the certificate used to sign a document, either from the
 * Windows personal store (listing only subjects whose organization is "ICP-Brasil") or from a PFX
 * file with a password. FCertificate is the shared state: list selection, PFX mode, display,
 * signing and the CRL check all replace or read it, and callers read it back through
 * GetFCertificate together with the PFX path and password. On load the saved PFX path decides the
 * mode, and that mode fills or clears the list before the saved serial number is searched for. On
 * closing, the PFX path and the last signed serial number are written back to the application
 * config.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;

using SBX509;
using SBCustomCertStorage;
using SBRandom;
using SBX509Ext;
using SBPKCS7;
using SBWinCertStorage;
using System.Configuration;
using SBUtils;
using AssinaSeldetiaWEB;
using SBConstants;
using SBCRL;

namespace AssinaSeldetiaWEB
{
    public partial class frmAssinaLaudo : Form
    {        
        private AssinaSeldetiaWEBCore.DAO.LoginInfo _login = frmPrincipal.GetInstance().LoginAtivo;
        /// <summary>
        /// Wraps the store named in the constructor. ListarCertificados reads its Count and
        /// certificates on each refresh.
        /// </summary>
        private TElWinCertStorage WinCertStorage;
        /// <summary>
        /// Current certificate. It starts as an empty certificate, is replaced on selection, in PFX
        /// mode and when signing, and becomes null when the list selection is cleared.
        /// </summary>
        private TElX509Certificate FCertificate = new TElX509Certificate();
        private StringBuilder sMsgCadeiaCert = new StringBuilder();
        /// <summary>
        /// Filled by ValidaCertificado through ref. When validation fails, its text becomes the
        /// message of the exception thrown in btnAssinar_Click.
        /// </summary>
        private StringBuilder sMsg = new StringBuilder();
        /// <summary>
        /// Serial number as text. It is loaded from config in the Load handler, overwritten only
        /// after a successful sign, and saved on closing.
        /// </summary>
        private string winCertificadoSN = "";
        private string _CertificadoPFX = ""; 
        private string _senhaCertificadoPFX = "";

        /// <summary>
        /// Set only by a successful PFX-mode sign. In store mode it keeps whatever value it already
        /// had.
        /// </summary>
        public string CertificadoPFX
        {
          get { return _CertificadoPFX; }
          set { _CertificadoPFX = value; }
        }

        public string SenhaCertificadoPFX
        {
          get { return _senhaCertificadoPFX; }
          set { _senhaCertificadoPFX = value; }
        }

        public TElX509Certificate GetFCertificate
        {
            get { return FCertificate; }
            set { FCertificate = value; }
        }

        public enum tpCertificado : int
        {
            Validos,
            ICP,
            Todos
        }

        public enum StoreCertificado : int
        {
            PFX,
            WindowsStore
        }


        public frmAssinaLaudo()
        {
            InitializeComponent();
            WinCertStorage = new TElWinCertStorage();
            // "MY" selects the current user's personal certificate store.
            WinCertStorage.SystemStores.Text = "MY";
        }

        private void btnFechar_Click(object sender, EventArgs e)
        {
            // On a modal form, setting DialogResult ends the dialog. Close also covers a form that
            // is not shown modally.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void frmAssinaLaudo_Load(object sender, EventArgs e)
        {
            // The key may be missing from the config. A present but empty value leaves the
            // checkbox unchecked, so the store list is used.
            if (ConfigurationManager.AppSettings["PFXCertificate"] != null)
            {
                txtCertificadoPFX.Text = ConfigurationManager.AppSettings["PFXCertificate"];
                chkCertificadoPFX.Checked = (txtCertificadoPFX.Text == string.Empty ? false : true);
            }

            // Called explicitly because setting Checked to its current value does not raise
            // CheckedChanged. This also fills the list before the serial search below runs.
            checkCertificadoPFX(chkCertificadoPFX.Checked);

            if (ConfigurationManager.AppSettings["WINCertificateSN"] != null)
            {
                winCertificadoSN = ConfigurationManager.AppSettings["WINCertificateSN"];
                if ((winCertificadoSN != string.Empty) && (lvCertificados.Items.Count > 0))
                {
                    // Searches item text, where ListarCertificados puts the serial number, and
                    // also subitems, starting at index 0. FindItemWithText matches items that
                    // begin with the given text, so the first such item gets selected.
                    ListViewItem itemSelecionado = lvCertificados.FindItemWithText(winCertificadoSN, true, 0);
                    if (itemSelecionado != null)
                    {
                        int indice = itemSelecionado.Index;
                        lvCertificados.Focus();
                        lvCertificados.Items[indice].Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from the store inside BeginUpdate/EndUpdate to avoid a redraw per
        /// item. Each item's text is the serial number, which the Load handler matches against the
        /// saved serial.
        /// </summary>
        private void ListarCertificados()
        {
            int i;
            ListViewItem aux;
            TElX509Certificate Certificado;

            lvCertificados.BeginUpdate();
            lvCertificados.Items.Clear();

            for (i = 0; i < WinCertStorage.Count; i++)
            {
                Certificado = WinCertStorage.get_Certificates(i);

                // Certificates from any other organization are skipped entirely, so they can never
                // be selected or signed with.
                if (Certificado.SubjectName.Organization == "ICP-Brasil")
                {

                    aux = new ListViewItem();
                    // The Tag carries the certificate object. The selection handler and
                    // btnAssinar_Click read it back from here.
                    aux.Tag = Certificado;
                    aux.ImageIndex = 1;
                    // The binary serial number is turned into a string. ExibeCertificado builds
                    // the same string when looking the certificate up again in BuscaNroSerie.
                    aux.Text = SBUtils.__Global.BinaryToString(Certificado.SerialNumber);
                    string CertName = Certificado.SubjectName.CommonName;

                    // Falls back to the organization when there is no common name. The issuer
                    // column below uses the same rule.
                    if (CertName == "")
                    {
                        CertName = Certificado.SubjectName.Organization;
                    }

                    aux.SubItems.Add(CertName);

                    CertName = Certificado.IssuerName.CommonName;

                    if (CertName == "")
                    {
                        CertName = Certificado.IssuerName.Organization;
                    }
                    aux.SubItems.Add(CertName);
                    // Only the date part of ValidTo is shown, in the current culture's short
                    // format.
                    aux.SubItems.Add(Certificado.ValidTo.ToShortDateString());

                    if (Certificado.PrivateKeyExists == true)
                    {
                        aux.SubItems.Add("Yes");
                    }
                    else
                    {
                        aux.SubItems.Add("No");
                    }

                    lvCertificados.Items.Add(aux);
                }
            }
            lvCertificados.EndUpdate();
        }

        private void btnAtualizar_Click(object sender, EventArgs e)
        {
            ListarCertificados();
        }

        /// <summary>
        /// PFX mode reloads the certificate from the file and password in the text boxes. Store
        /// mode uses the selected certificate's serial to fetch an X509Certificate2 from the .NET
        /// store, because X509Certificate2UI needs that type.
        /// </summary>
        private void ExibeCertificado()
        {
            try
            {
                if (chkCertificadoPFX.Checked)
				{
					FCertificate =
						AssinaSeldetiaWEBCore.CertificadoUtils.CarregaCertificado(
							chkCertificadoPFX.Checked,
							lvCertificados,
							txtCertificadoPFX.Text,
							txtSenhaCertificadoPFX.Text);

					X509Certificate2UI.DisplayCertificate(FCertificate.ToX509Certificate2(false), this.Handle);
				}
                else
                {
                    // If the selection was cleared, FCertificate is null here. The resulting
                    // exception ends in the warning box below.
                    string NroSerie = SBUtils.__Global.BinaryToString(FCertificate.SerialNumber);

                    X509Certificate2UI.DisplayCertificate(BuscaNroSerie(NroSerie), this.Handle);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Checks the inputs for the active mode, then loads and validates the certificate. Every
        /// failure shows a message and sets DialogResult to Abort. Success sets OK, and the caller
        /// can then read GetFCertificate and, in PFX mode, the path and password properties.
        /// </summary>
        private void btnAssinar_Click(object sender, EventArgs e)
        {
            if (chkCertificadoPFX.Checked)
            {
                if (String.IsNullOrEmpty(txtCertificadoPFX.Text))
                {
                    MessageBox.Show("Nome do Certificado vazio!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.Abort;
                    return;
                }

                if (String.IsNullOrEmpty(txtSenhaCertificadoPFX.Text))
                {
                    MessageBox.Show("Senha do Certificado vazia!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.Abort;
                    return;
                }
                // Copied only after both checks pass, so the public properties never receive an
                // empty PFX path or password from this method.
                _CertificadoPFX = txtCertificadoPFX.Text;
                _senhaCertificadoPFX = txtSenhaCertificadoPFX.Text;
            }
            else
            {
                if (lvCertificados.SelectedItems.Count == 0)
                {
                    MessageBox.Show("Nenhum certificado selecionado!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.Abort;
                    return;
                }

                // A null Tag means no certificate object is attached to the row, so there is
                // nothing to load.
                if (lvCertificados.SelectedItems[0].Tag == null)
                {
                    MessageBox.Show("Serial Number do certificado vazio!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.Abort;
                    return;
                }
            }

            try
            {
                // The same loader serves both modes. It gets the mode flag, the list (for the
                // selected row) and the PFX path and password, so which inputs matter depends on
                // the checkbox.
                FCertificate = AssinaSeldetiaWEBCore.CertificadoUtils.CarregaCertificado(
                    chkCertificadoPFX.Checked,
                    lvCertificados,
                    txtCertificadoPFX.Text,
                    txtSenhaCertificadoPFX.Text);

                // A false result turns the collected message into an exception, so it lands in the
                // same catch as load failures.
                if (!(AssinaSeldetiaWEBCore.CertificadoUtils.ValidaCertificado(FCertificate, ref sMsg)))
                {
                    throw new Exception(sMsg.ToString());
                }

                // Stored so the closing handler can persist it and the next Load can preselect
                // this certificate.
                winCertificadoSN = SBUtils.__Global.BinaryToString(FCertificate.SerialNumber);

                DialogResult = DialogResult.OK;
            }
            catch (Exception x)
            {
                System.Windows.Forms.MessageBox.Show(x.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);

                DialogResult = DialogResult.Abort;
            }
        }

        private void btnProcurarPFX_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                txtCertificadoPFX.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Loads the current certificate and checks it against the CRL from each of its
        /// distribution points in order. The first revoked result or thrown error stops the loop
        /// and is shown as an error.
        /// </summary>
        private void btnLCR_Click(object sender, EventArgs e)
        {
            try
            {
                FCertificate = AssinaSeldetiaWEBCore.CertificadoUtils.CarregaCertificado(
                    chkCertificadoPFX.Checked,
                    lvCertificados,
                    txtCertificadoPFX.Text,
                    txtSenhaCertificadoPFX.Text);

                AssinaSeldetiaWEBCore.CertificadoUtils.ValidaCertificado(FCertificate, ref sMsg);

                // The certificate has to carry a CRL distribution points extension. With zero
                // points, the check is reported as an error rather than treated as passed.
                TElCRLDistributionPointsExtension CRLDist = FCertificate.Extensions.CRLDistributionPoints;

                if (CRLDist.Count == 0)
                {
                    throw (new Exception("Certificado não possui pontos de distribuição de revogação."));
                }

                for (int i = 0; i < CRLDist.Count; i++)
                {
                    AtualizaLCR(CRLDist.get_DistributionPoints(i), FCertificate, i);
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Downloads the CRL from one distribution point, optionally through the configured proxy,
        /// loads it and throws if certtoValidate is listed in it. Only the first name of the point
        /// is used as the download URI.
        /// </summary>
        private void AtualizaLCR(TElDistributionPoint DistributionPoint, TElX509Certificate certtoValidate, int indice)
        {
            NetworkCredential nCr;
            WebProxy wpProxy;

            // Proxy settings are read per call for the logged-in user, so config changes apply on
            // the next CRL download.
            AssinaSeldetiaWEBCore.DAO.ConfigInfo cfg = AssinaSeldetiaWEBCore.DAO.Config.GetConfig(frmPrincipal.GetInstance().LoginAtivo.Id);

            TElCertificateRevocationList CRL = new TElCertificateRevocationList();
            // Each distribution point gets its own file in the user's temp folder, so points do
            // not overwrite each other. For example, indice 2 gives "temp2.crl".
            String fileNameLCR = Path.GetTempPath() + "temp" + indice.ToString() + ".crl";

            if (fileNameLCR.Length > 0)
            {
                try
                {
                    WebClient webClient = new WebClient();

                    // No proxy is assigned when UsarProxy is false, so WebClient keeps its default
                    // proxy behavior.
                    if (cfg.UsarProxy)
                    {
                        wpProxy = new WebProxy(cfg.ProxyUrl, cfg.ProxyPorta);

                        if (cfg.ProxyAutenticacao)
                        {
                            // With integrated authentication the current Windows user's
                            // credentials go to the proxy. Otherwise the stored user name and
                            // password are sent.
                            if (cfg.AutenticacaoIntegradaWindows)
                            {
                                wpProxy.Credentials = CredentialCache.DefaultCredentials;
                            }
                            else
                            {
                                nCr = new NetworkCredential(cfg.ProxyUsuario, cfg.ProxySenha);
                                wpProxy.Credentials = nCr;
                            }
                        }

                        webClient.Proxy = wpProxy;
                    }

                    // DownloadFile overwrites any earlier file at the same temp path.
                    webClient.DownloadFile(DistributionPoint.Name.get_Names(0).UniformResourceIdentifier, fileNameLCR);

                    // A nonzero load result is turned into an exception by ValidaRetornoCRL. That
                    // exception is caught below like a download error.
                    using (FileStream LCR = new FileStream(fileNameLCR, FileMode.Open))
                    {
                        ValidaRetornoCRL(CRL.LoadFromStream(LCR, 0));
                        LCR.Close();
                    }
                }
                catch (Exception x)
                {
                    System.Windows.Forms.MessageBox.Show("erro download LCR=" + x.Message);
                }

                // Runs after the try/catch even when the download or load failed, whose message
                // was only shown. A revoked certificate throws, and btnLCR_Click reports it.
                if (CRL.IsPresent(certtoValidate))
                    throw new Exception("Certificado está revogado pela Emissora");
            }
        }

        /// <summary>
        /// Zero means success and returns quietly. Codes 8705 to 8717 each throw an exception with
        /// the text written for that code. Any other nonzero code also returns without an error.
        /// </summary>
        private void ValidaRetornoCRL(int retorno)
        {
            if (retorno != 0)
            {
                if (retorno == 8705)
                {
                    throw (new Exception("The format of the data buffer is not valid"));
                }
                else if (retorno == 8706)
                {
                    throw (new Exception("The CRL is signed with unknown or unsupported algorithm"));
                }
                else if (retorno == 8707)
                {
                    throw (new Exception("The CRL was not signed with the specified certificate"));
                }
                else if (retorno == 8708)
                {
                    throw (new Exception("The signature is invalid. The CRL has been altered or broken."));
                }
                else if (retorno == 8709)
                {
                    throw (new Exception("The CRL version is not supported by SecureBlackbox."));
                }
                else if (retorno == 8710)
                {
                    throw (new Exception("The algorithm, used to sign the CRL, was not recognized."));
                }
                else if (retorno == 8711)
                {
                    throw (new Exception("Certificate not specified or certificate algorithm doesn't correspond to CRL signature algorithm."));
                }
                else if (retorno == 8712)
                {
                    throw (new Exception("Not used."));
                }
                else if (retorno == 8713)
                {
                    throw (new Exception("Not used."));
                }
                else if (retorno == 8714)
                {
                    throw (new Exception("Specified certificate doesn't have a private key, necessary to sign the CRL."));
                }
                else if (retorno == 8715)
                {
                    throw (new Exception("The certificate utilizes unsupported public key algorithm."));
                }
                else if (retorno == 8716)
                {
                    throw (new Exception("Oops."));
                }
                else if (retorno == 8717)
                {
                    throw (new Exception("Specified buffer is too small to save the CRL to."));
                }
            }
        }

        private void btnExibirCertificado_Click(object sender, EventArgs e)
        {
            ExibeCertificado();
        }

        private void chkCertificadoPFX_CheckedChanged(object sender, EventArgs e)
        {
            checkCertificadoPFX(chkCertificadoPFX.Checked);
        }

        /// <summary>
        /// true switches to PFX mode, disabling and emptying the store list. false enables the list
        /// and reloads it from the store.
        /// </summary>
        private void checkCertificadoPFX(bool marcado)
        {
            if (marcado)
            {
                // Any store selection is dropped, so UpdateCertInfo shows this fresh certificate
                // instead of a stale one.
                FCertificate = new TElX509Certificate();
                lblKeyUsage.Text = "";
                btnAtualizar.Enabled = false;
                lvCertificados.Enabled = false;
                lvCertificados.Items.Clear();
                UpdateCertInfo();
            }
            else
            {
                btnAtualizar.Enabled = true;
                lvCertificados.Enabled = true;
                ListarCertificados();
            }
        }

        /// <summary>
        /// The selected row's Tag, set in ListarCertificados, becomes the current certificate. No
        /// selection leaves it null, which clears the info label.
        /// </summary>
        private void lvCertificados_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvCertificados.SelectedItems.Count > 0)
            {
                FCertificate = (TElX509Certificate)lvCertificados.SelectedItems[0].Tag;
            }
            else
            {
                FCertificate = null;
            }
            UpdateCertInfo();
        }

        /// <summary>
        /// Writes the subject name, private key state and key usages of FCertificate into
        /// lblKeyUsage. A null certificate clears the label and returns.
        /// </summary>
        private void UpdateCertInfo()
        {
            if (FCertificate == null)
            {
                lblKeyUsage.Text = "";
                return;
            }
            else
            {
                lblKeyUsage.Text = FCertificate.SubjectName.CommonName + Environment.NewLine;
                if (FCertificate.PrivateKeyExists == true)
                {
                    lblKeyUsage.Text += "PrivateKey : Available";
                }
                else
                {
                    // Without a private key the subject name written just above is cleared too.
                    // The key usage text below can still be appended.
                    lblKeyUsage.Text = "";
                }
            }

            // The key usage section runs only when the value 4 bit is set in Extensions.Included.
            if ((FCertificate.Extensions.Included & 4) == 4)
            {
                String usages = "";
                TElKeyUsageExtension KeyUsage = FCertificate.Extensions.KeyUsage;
                if (KeyUsage.DigitalSignature)
                    usages += "Digital Signitare, ";

                if (KeyUsage.NonRepudiation)
                    usages += "Non-repudiation, ";

                if (KeyUsage.KeyEncipherment)
                    usages += "Key Transport, ";

                if (KeyUsage.DataEncipherment)
                    usages += "Data Encipherment, ";
                if (KeyUsage.KeyAgreement)
                    usages += "Key Agreement, ";

                if (KeyUsage.KeyCertSign)
                    usages += "Certificate Signing, ";

                if (KeyUsage.CRLSign)
                    usages += "CRL Signing, ";

                if (KeyUsage.EncipherOnly)
                    usages += "Encipher only, ";

                if (KeyUsage.DecipherOnly)
                    usages += "Decipher only, ";

                // Removes the trailing ", " left by the last appended usage. For example,
                // "Non-repudiation, " (17 chars) becomes "Non-repudiation" (15 chars). An empty
                // string is left unchanged.
                if (usages.Length > 0)
                {
                    usages = usages.Substring(0, usages.Length - 2);
                }

                // Appended even when no usage flag is set, giving " KeyUsage :" with nothing after
                // it.
                lblKeyUsage.Text += " KeyUsage :" + usages;

            }
        }

        /// <summary>
        /// Runs on every close, whatever the DialogResult. It rewrites both settings in the
        /// executable's config file.
        /// </summary>
        private void frmAssinaLaudo_FormClosing(object sender, FormClosingEventArgs e)
        {
            System.Configuration.Configuration cfg = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            cfg.AppSettings.Settings.Remove("PFXCertificate");
            cfg.AppSettings.Settings.Remove("WINCertificateSN");

            // Remove then Add replaces any earlier value and avoids a duplicate key. The PFX path
            // is saved even when the checkbox is unchecked.
            cfg.AppSettings.Settings.Add("PFXCertificate", txtCertificadoPFX.Text);
            cfg.AppSettings.Settings.Add("WINCertificateSN", winCertificadoSN);


            // RefreshSection makes the next ConfigurationManager.AppSettings read, as in the Load
            // handler, reload the saved values instead of the cached ones.
            cfg.Save(ConfigurationSaveMode.Modified);
            System.Configuration.ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// Opens the default X509Store and filters with three Find calls, each keeping only valid
        /// certificates: valid at the current time, then having the DigitalSignature key usage,
        /// then matching the serial number. Returns the first match or throws if none remain.
        /// </summary>
        public X509Certificate2 BuscaNroSerie(string NroSerie)
        {

            X509Certificate2 certFromSerial = new X509Certificate2();
            try
            {
                X509Store store = new X509Store();
                store.Open(OpenFlags.OpenExistingOnly);
                // Every Find passes validOnly true, so a certificate that fails chain validation
                // is dropped even when its serial matches.
                X509Certificate2Collection certCollection = store.Certificates.Find(
                    X509FindType.FindByTimeValid, DateTime.Now, true).Find(
                        X509FindType.FindByKeyUsage, X509KeyUsageFlags.DigitalSignature, true).Find(
                            X509FindType.FindBySerialNumber, NroSerie, true);

                if (certCollection.Count == 0)
                {
                    certFromSerial.Reset();
                    throw new Exception("Nenhum certificado válido foi encontrado com o número de série informado: " + NroSerie);
                }

                certFromSerial = certCollection[0];

                store.Close();

                return certFromSerial;
            }
            catch (Exception ex)
            {
                // Rethrown as a new Exception carrying only the message, which ExibeCertificado
                // shows as a warning.
                throw new Exception(ex.Message);
            }
        }
    }
}
