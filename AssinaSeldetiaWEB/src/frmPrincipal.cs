/*
 * Main window of a document-signing client. It lists the documents for the active login, downloads
 * the checked ones as PDFs into a temp directory, signs them with a certificate and uploads them,
 * and opens the log dialogs. Each long operation (loading the list, downloading, and signing then
 * sending) runs on its own BackgroundWorker while a modal wait dialog is shown. The worker's
 * completion handler closes that dialog, which lets the calling method go on. Workers read the
 * login and the list through the lazily created shared instance, so SetaLoginAtivo must be called
 * on that instance before it loads.
 */
namespace AssinaSeldetiaWEB
{
	 using System;
     using System.Collections.Generic;
     using System.ComponentModel;
     using System.Drawing;
     using System.IO;
     using System.Resources;
     using System.Windows.Forms;
     using AssinaSeldetiaWEBCore;
     using AssinaSeldetiaWEBCore.DAO;
     using AssinaSeldetiaWEBCore.Services;
     using AssinaSeldetiaWEBCore.Util;

     using SBWinCertStorage;
     using SBX509;


	public class frmPrincipal : System.Windows.Forms.Form
	{
	    
         /// <summary>
         /// Certificate store wrapper. RefreshSystemCertificateList points it at the "MY" system
         /// store, and CarregaCertificadoPreSelecionado searches it by common name.
         /// </summary>
         private SBWinCertStorage.TElWinCertStorage SystemStore = new SBWinCertStorage.TElWinCertStorage();
         /// <summary>
         /// Path and password of a PFX certificate. They are kept between signing runs and passed
         /// to the sign worker through the wait dialog. Only the selection dialog sets the path;
         /// PassCert is also set by the password prompt in CarregaCertificadoPreSelecionado.
         /// </summary>
         private string CertificadoPFX = "";
         private string PassCert = "";

        /// <summary>
        /// Login whose Id keys the configuration and whose Chave, Cripto and Nome are sent or
        /// shown. BaixarDocumentos and AssinaDocumentos pass it by ref to Login.AutenticaUsuario,
        /// so that call can replace it.
        /// </summary>
        private AssinaSeldetiaWEBCore.DAO.LoginInfo _loginAtivo;
        internal AssinaSeldetiaWEBCore.DAO.LoginInfo LoginAtivo
        {
            get
            {
                return _loginAtivo;
            }
        }

        /// <summary>
        /// Must be called before the form loads, because the Load handler reaches
        /// VerificaConfiguração and MostraTituloJanela, and both dereference LoginAtivo.
        /// </summary>
        internal void SetaLoginAtivo(AssinaSeldetiaWEBCore.DAO.LoginInfo login)
        {
            _loginAtivo = login;
        }

        /// <summary>
        /// Shared instance returned by GetInstance. The worker methods read the login and the list
        /// through it, not through this.
        /// </summary>
        private static frmPrincipal _instance;
        /// <summary>
        /// Each worker pairs with one wait dialog: bw with waitForm for loading the list,
        /// bwSignAndUpload with waitFormAssina, and bwDownloadToSign with waitFormDownload. The
        /// dialog field is assigned before RunWorkerAsync and closed in the matching
        /// RunWorkerCompleted handler.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
        private System.ComponentModel.BackgroundWorker bwSignAndUpload = new System.ComponentModel.BackgroundWorker();
        private System.ComponentModel.BackgroundWorker bwDownloadToSign = new System.ComponentModel.BackgroundWorker();
        private System.ComponentModel.IContainer components;
        private frmWait waitForm;
        private frmAssinaDocumentos waitFormAssina;
        private frmAssinaDocumentos waitFormDownload;
        private System.Windows.Forms.MainMenu menuPrincipal;
        private System.Windows.Forms.MenuItem menuSistema;
        private System.Windows.Forms.MenuItem menuAjuda;
        public Label lblNumDocs;
        private System.Windows.Forms.MenuItem menuAlterarSenha;
        private System.Windows.Forms.MenuItem menuFechar;
        private System.Windows.Forms.MenuItem menuVisualizar;
        private System.Windows.Forms.MenuItem menuAssinarDocumentos;
        private System.Windows.Forms.MenuItem menuSeparator2;
        private System.Windows.Forms.MenuItem menuSeparator6;
        private System.Windows.Forms.MenuItem menuVerAtualizacao;
        private System.Windows.Forms.MenuItem menuAjudaOnLine;
        private System.Windows.Forms.MenuItem menuManual;
        private System.Windows.Forms.MenuItem menuSobre;
        private System.Windows.Forms.ToolTip ToolTip1;
        public ListViewColumnSorter lvwColumnSorter;
        public bool bFirstTime;
        internal System.Windows.Forms.ImageList ImageList1;
        private ContextMenu cmLogErro;
        private MenuItem mItemExcluirLogErro;
        private ToolBar toolBarPrincipal;
        private ToolBarButton toolBarSeparator1;
        private ToolBarButton toolBarSeparator2;
        private ToolBarButton toolBarErros;
        public ToolBarButton toolBarAtualizarLista;
        public System.Windows.Forms.ListView lvwDocumentos;
        /// <summary>
        /// Date range and code filter passed to CarregaArquivos. They start as the current month
        /// with no code and change only when the filter dialog returns OK.
        /// </summary>
        private DateTime dtFim = SuporteData.GetEndOfCurrentMonth(); 
        private DateTime dtInicio = SuporteData.GetStartOfCurrentMonth();
        private string CodigoDocumento = string.Empty;
        private ToolBarButton toolBarFechar;
        private MenuItem menuExibir;
        private MenuItem menuUltimaExecucao;
        private MenuItem menuDocumentosTransacionados;
        private MenuItem menuErros;
        private MenuItem menuConfigurar;
        private MenuItem menuSeparator3;
        /// <summary>
        /// Created on the first call. Every later call returns that same form, because _instance is
        /// never reset.
        /// </summary>
        public static frmPrincipal GetInstance()
        {
            if (_instance == null)
            {
                _instance = new frmPrincipal();
            }
            return _instance;
        }

        public frmPrincipal()
        {
			// Required for Windows Form Designer support
           
			InitializeComponent();

            // Handlers are attached once here. Each worker is started by RunWorkerAsync with its
            // wait dialog, or that dialog's status label, as the argument, and DoWork reads it
            // back from e.Argument.
            bwSignAndUpload.WorkerSupportsCancellation = true;
            bwSignAndUpload.DoWork += new DoWorkEventHandler(this.bwSignAndUpload_DoWork);
            bwSignAndUpload.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwSignAndUpload_RunWorkerCompleted);

            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

            bwDownloadToSign.WorkerSupportsCancellation = true;
            bwDownloadToSign.DoWork += new DoWorkEventHandler(this.bwDownloadToSign_DoWork);
            bwDownloadToSign.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwDownloadToSign_RunWorkerCompleted);

            // Sets the SBUtils license key before any certificate is loaded or the store is
            // searched in the signing path.
            SBUtils.__Global.SetLicenseKey("YOUR_SECUREBLACKBOX_LICENSE_KEY");

            // Columns are built here and again in ListarDocumentos, and each build is followed by
            // a new sorter, so the sort state resets on every relist.
            ColunasListView.GetColunas(lvwDocumentos);
            // Create an instance of a ListView column sorter and assign it 
            // to the ListView control.
            lvwColumnSorter = new ListViewColumnSorter();
            this.lvwDocumentos.ListViewItemSorter = lvwColumnSorter;

		}

        private void menuAssinarDocumentos_Click(object sender, System.EventArgs e)
        {
            AssinaDocumentos();
        }

        private void menuFechar_Click(object sender, System.EventArgs e)
        {
            CloseForm();
        }

        private void CloseForm()
        {
            // Closes the shared instance, which is this form when it was obtained through
            // GetInstance.
            frmPrincipal.GetInstance().Close();
        }
	
		private void FormPrincipal_Load(object sender, System.EventArgs e)
		{              
            // Loading the list here needs an active login already set; see SetaLoginAtivo.
            ListarDocumentos();
		}

        #region "Private Methods"
        /// <summary>
        /// If the login has no stored configuration, opens the configuration dialog. The listing
        /// that called this goes on afterwards either way.
        /// </summary>
        private void VerificaConfiguração()
        {
            ConfigInfo cinfo = Config.GetConfig(LoginAtivo.Id);

            if (cinfo == null)
            {
                ConfiguraSistema();
                return;
            }
        }


         #endregion


        #region "Private Methods"

        private void MostraTituloJanela()
        {
            this.Text = "Assina SeldeTia Web - " + LoginAtivo.Nome;
        }
        #endregion

        /// <summary>
        /// The buttons are distinct objects, so at most one branch runs per click, and the
        /// separators match none. The refresh button opens the filter dialog instead of relisting
        /// directly.
        /// </summary>
        private void toolBarPrincipal_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {

            if (e.Button == toolBarErros)
            {
                ExibirLogDeAssinaturas(frmAbrirLog.tipoJanela.Erros);
            }
            if (e.Button == toolBarUltimaExecucao)
            {
                ExibirLogDeExecucao();
            }
            if (e.Button == toolBarDocumentosAssinados)
            {
                ExibirLogDeAssinaturas(frmAbrirLog.tipoJanela.Assinados);
            }
            if (e.Button == toolBarAtualizarLista)
            {
                AbreFiltro();
            }
            if (e.Button == toolBarConfiguracao)
            {
                ConfiguraSistema();
            }
            if (e.Button == toolBarAssinarEnviar)
            {
                AssinaDocumentos();
            }
            if (e.Button == toolBarBaixarParaAssinar)
            {
                BaixarDocumentos();
            }
            if (e.Button == toolBarFechar)
            {
                CloseForm();
            }
            if (e.Button == toolBarExcluirArquivo)
            {
                ExcluirArquivo();
            }
        }

        /// <summary>
        /// Deletes the downloaded PDF of each checked row from the temp directory. The file name is
        /// the document code in subitem 2 plus ".PDF": code 123 gives tempdir + "123.PDF".
        /// File.Delete does nothing for a missing file in an existing directory, so checked rows
        /// never downloaded pass silently. The list is then reloaded so the delete button follows
        /// the files that remain.
        /// </summary>
        private void ExcluirArquivo()
        {
            if (TotalItensMarcados() == 0)
            {
                MessageBox.Show("Nenhum documento foi selecionado para Exclusão!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;

            }
            if (MessageBox.Show("Os documentos selecionados serão excluidos confirma ?", "Atenção", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                foreach (ListViewItem item in lvwDocumentos.Items)
                {
                    if (item.Checked)
                    {
                        File.Delete(Configuracoes.GetPathTempdir() + item.SubItems[2].Text + ".PDF");
                    }
                }
                ListarDocumentos();
                MessageBox.Show("Documento excluido com Sucesso!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// If the dialog is cancelled, the previous filter and list stay as they were.
        /// </summary>
        private void AbreFiltro()
        {
            frmFiltroDocumento ffiltro = new frmFiltroDocumento();
            if (ffiltro.ShowDialog() == DialogResult.OK)
            {                
                dtInicio = ffiltro.DataInicio;
                dtFim = ffiltro.DataFim;
                CodigoDocumento = ffiltro.CodigoDocumento;
                ListarDocumentos();
            }

        }

        private void ExibirLogDeAssinaturas(frmAbrirLog.tipoJanela tipo)
        {
            frmAbrirLog falog = new frmAbrirLog();
            falog.TipoJanela = tipo;
            falog.ShowDialog();
        }

        /// <summary>
        /// Full refresh. It checks the configuration and restores the checkbox document layout,
        /// which PreparaLViewlog may have replaced with a log layout. Then it resets the sorter,
        /// updates the title and reloads the rows modally. Last, it enables the delete button only
        /// when the temp directory holds at least one PDF.
        /// </summary>
        private void ListarDocumentos()
        {
            VerificaConfiguração();

            lvwDocumentos.CheckBoxes = true;

            ColunasListView.GetColunas(lvwDocumentos);

            lvwColumnSorter = new ListViewColumnSorter();
            lvwDocumentos.ListViewItemSorter = lvwColumnSorter;


            MostraTituloJanela();
            frmFiltroDocumento ffiltro = new frmFiltroDocumento();
            CarregaArquivos();
            // TotalItensBaixados counts every PDF in the temp directory, not only listed rows, so
            // a file left over enables the delete button even when no row matches it.
            if (TotalItensBaixados() == 0)
            {
                toolBarExcluirArquivo.Enabled = false;

            }
            else
            {
                toolBarExcluirArquivo.Enabled = true;
            }
        }

        /// <summary>
        /// If authentication fails or nothing is checked, the method returns before any download,
        /// but the finally block still relists.
        /// </summary>
        private void BaixarDocumentos()
        {
            try
            {
                if (!Login.AutenticaUsuario(ref _loginAtivo))
                {
                    return;
                }

                if (TotalItensMarcados() == 0)
                {
                    MessageBox.Show("Nenhum documento foi selecionado!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                waitFormDownload = new frmAssinaDocumentos();
                waitFormDownload.lblProcessName.Text = "Aguarde...";
                waitFormDownload.ListaDocumentos = lvwDocumentos;
                // The worker starts before the modal dialog opens. ShowDialog returns only after
                // bwDownloadToSign_RunWorkerCompleted closes the dialog. The execution log that
                // handler opens runs inside the still-active modal loop, so the relist in finally
                // happens after the log is closed.
                bwDownloadToSign.RunWorkerAsync(waitFormDownload);
                waitFormDownload.ShowDialog();
               


                return;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                ListarDocumentos();
            }
        }

        /// <summary>
        /// Counts *.PDF files only at the top level of the temp directory; subdirectories are not
        /// searched.
        /// </summary>
        private int TotalItensBaixados()
        {
            DirectoryInfo dInfo = new DirectoryInfo(Configuracoes.GetPathTempdir());

            return dInfo.GetFiles("*.PDF").Length;
        }

        /// <summary>
        /// Counts rows that are checked and whose temp PDF exists, using the same file naming as
        /// ExcluirArquivo. AssinaDocumentos needs this to be at least one.
        /// </summary>
        private int TotalItensMarcadosEBaixados()
        {
            int iTotal = 0;

            foreach (ListViewItem lDocs in lvwDocumentos.Items)
            {
                if (lDocs.Checked)
                {
                    if (File.Exists(Configuracoes.GetPathTempdir() + lDocs.SubItems[2].Text + ".PDF"))
                    {
                        iTotal++;
                    }
                }
            }

            return iTotal;
        }

        /// <summary>
        /// Builds one DocumentoDTO per checked row whose status subitem reads "OK!". Subitem 1
        /// gives the service code, 2 the document code, 3 the title, 4 the inclusion date and the
        /// row Tag the numeric id. Unlike TotalItensMarcadosEBaixados, it does not check that the
        /// PDF exists. long.Parse throws when a Tag is not numeric, and the sign worker then shows
        /// that message.
        /// </summary>
        private List<AssinaSeldetiaWEBCore.DAO.DocumentoDTO> GetListaDocumentosToSignAndSend(ListView listView)
        {
            List<AssinaSeldetiaWEBCore.DAO.DocumentoDTO> ldoc = new List<AssinaSeldetiaWEBCore.DAO.DocumentoDTO>();

            foreach (ListViewItem item in listView.Items)
            {
                if (item.Checked)
                {
                    if (item.SubItems[5].Text == "OK!")
                    {
                        AssinaSeldetiaWEBCore.DAO.DocumentoDTO dt = new AssinaSeldetiaWEBCore.DAO.DocumentoDTO();
                        dt.Cliente = this._loginAtivo.Chave;
                        dt.CodigoDocumento = item.SubItems[2].Text;
                        dt.DataInclusao = Conversor.ConverterParaData(item.SubItems[4].Text);                        
                        dt.CodigoServico = item.SubItems[1].Text;
                        dt.IdDocumento = long.Parse(item.Tag.ToString());
                        dt.Titulo = item.SubItems[3].Text;
                        
                        ldoc.Add(dt);
                    }
                }
            }
            return ldoc;
        }

        /// <summary>
        /// Runs on the worker thread. BuscarLaudos gets the list, the login, and the dialog's label
        /// and progress bar, and its Execute performs the download.
        /// </summary>
        private void bwDownloadToSign_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                frmAssinaDocumentos screen = ((frmAssinaDocumentos)e.Argument);
                screen.lblStatus.Text = "Recebendo documentos";

               
                AssinaSeldetiaWEBCore.DAO.ConfigInfo cfg = Config.GetConfig(frmPrincipal.GetInstance().LoginAtivo.Id);
                AssinaSeldetiaWEBCore.DAO.LoginInfo iLogin = frmPrincipal.GetInstance().LoginAtivo;

                BuscarLaudos BuscarLaudos = new BuscarLaudos();
                BuscarLaudos.lvwItems = frmPrincipal.GetInstance().lvwDocumentos;
                BuscarLaudos.LoginAtivo = iLogin;
                BuscarLaudos.LabelStatus = screen.lblStatus;
                BuscarLaudos.ProgressStatus = screen.ProgressBarDoWork;
                BuscarLaudos.Execute();


            }
            catch (Exception ex)
            {
                // RunWorkerCompleted closes the wait dialog on the form's thread.
                bwDownloadToSign.CancelAsync();
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closes the wait dialog, then shows the execution log. This runs whether DoWork finished
        /// or failed.
        /// </summary>
        private void bwDownloadToSign_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            waitFormDownload.Close();
            ExibirLogDeExecucao();
        }

        /// <summary>
        /// Checks run in this order: authentication, at least one checked and downloaded row, a
        /// stored configuration, a certificate obtained, and a readable common name. Last, the web
        /// service must accept that name as a signer for the client. Any failure either returns or
        /// throws to the catch, which shows the message, and finally relists in every case.
        /// </summary>
        private void AssinaDocumentos()
        {
            try
            {

                AssinaSeldetiaWEBCore.ServicoWS ws = new AssinaSeldetiaWEBCore.ServicoWS();
                if (!Login.AutenticaUsuario(ref _loginAtivo))
                {
                    return;
                }

                if (TotalItensMarcadosEBaixados() == 0)
                {
                    MessageBox.Show("Nenhum documento foi marcado ou pronto para Assinar e Enviar!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                TElX509Certificate xCert = new TElX509Certificate();

                ConfigInfo cinfo = Config.GetConfig(this._loginAtivo.Id);

                if (cinfo == null)
                {
                    ConfiguraSistema();
                    return;
                }

                // With SelecionaCertificado set, the user picks a certificate on every run, and
                // cancelling aborts. Otherwise the configured certificate type and name are used,
                // and for "PFX" the file must exist first.
                if (cinfo.SelecionaCertificado)
                {
                    frmAssinaLaudo dlgSelecionaCertificado = new frmAssinaLaudo();
                    dlgSelecionaCertificado.ShowDialog();
                    dlgSelecionaCertificado.Dispose();
                    if (dlgSelecionaCertificado.DialogResult == DialogResult.OK)
                    {
                        xCert = dlgSelecionaCertificado.GetFCertificate;
                        CertificadoPFX = dlgSelecionaCertificado.CertificadoPFX;
                        PassCert = dlgSelecionaCertificado.SenhaCertificadoPFX;
                    }
                    else { return; }
                }
                else
                {
                    if ((cinfo.TipoCertificado == "PFX") && (!System.IO.File.Exists(cinfo.NomeCertificado)))
                    {
                        MessageBox.Show("Certificado não encontrado!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    try
                    {
                        // Load failures, including a cancelled password prompt, are shown here and
                        // end the run before the service check.
                        xCert = CarregaCertificadoPreSelecionado(cinfo.TipoCertificado, cinfo.NomeCertificado);
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                string vstrError = "";
                // The login's Cripto value and the certificate's common name go to
                // ValidaAssinanteDoCliente. If the signer is rejected, the returned error text
                // becomes the exception message through Configuracoes.trataErro.
                string vstrCripto = frmPrincipal.GetInstance().LoginAtivo.Cripto;
                if (xCert.SubjectName.CommonName == null)
                {
                    throw new System.Exception("Não foi possivel ler os dados do Certificado");
                }
                else
                {

                    if (!ws.GetInstance(cinfo.Id).ValidaAssinanteDoCliente(vstrCripto, xCert.SubjectName.CommonName, ref vstrError))
                    {
                        throw new System.Exception(Configuracoes.trataErro(vstrError));
                    }

                }



                // The wait dialog carries the certificate, the PFX path and the password to
                // bwSignAndUpload_DoWork, which reads them from e.Argument.
                waitFormAssina = new frmAssinaDocumentos();
                waitFormAssina.lblProcessName.Text = "Aguarde...";
                waitFormAssina.ListaDocumentos = lvwDocumentos;
                waitFormAssina.Certificado = xCert;   
                waitFormAssina.CertificadoPFX =CertificadoPFX;
                waitFormAssina.SenhaCertificadoPFX =PassCert;
                bwSignAndUpload.RunWorkerAsync(waitFormAssina);
                waitFormAssina.ShowDialog();
                
                return;


            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                ListarDocumentos();
            }
        }

        /// <summary>
        /// Signs first, then uploads the same DTO list. If signing throws, the upload is skipped
        /// and the message is shown. A selection with no "OK!" rows throws before either step.
        /// </summary>
        private void bwSignAndUpload_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                List<DocumentoDTO> ldoc = new List<DocumentoDTO>();

                frmAssinaDocumentos screen = ((frmAssinaDocumentos)e.Argument);                
                screen.lblStatus.Text = "Assinando documento";

                AssinaSeldetiaWEBCore.DAO.ConfigInfo cfg;
                cfg = AssinaSeldetiaWEBCore.DAO.Config.GetConfig(frmPrincipal.GetInstance().LoginAtivo.Id);
                AssinaSeldetiaWEBCore.DAO.LoginInfo iLogin = frmPrincipal.GetInstance().LoginAtivo;
               
                ldoc = GetListaDocumentosToSignAndSend(screen.ListaDocumentos);
               

                if (ldoc.Count == 0)
                {
                    throw new Exception("Nenhum documento foi convertido!");
                }



                AssinaPDF_PAdES assinaPdf = new AssinaPDF_PAdES();
                assinaPdf.LoginAtivo = iLogin;
                assinaPdf.ConfigInfo = cfg;
                assinaPdf.Certificado = screen.Certificado;
                assinaPdf.SenhaCertificadoPDF = screen.SenhaCertificadoPFX;
                assinaPdf.LabelStatus = screen.lblStatus;
                assinaPdf.ProgressStatus = screen.ProgressBarDoWork;
                assinaPdf.ListaDocumentoDTO = ldoc;
                assinaPdf.Execute();


                EnviarLaudos envLaudos = new EnviarLaudos();
                envLaudos.LoginAtivo = iLogin;                
                envLaudos.LabelStatus = screen.lblStatus;
                envLaudos.ProgressStatus = screen.ProgressBarDoWork;
                envLaudos.ListaDocumentos = ldoc;
                envLaudos.Execute();

            }
            catch (Exception ex)
            {
                // As in the download worker, the completion handler still runs after this catch
                // and closes the wait dialog.
                bwSignAndUpload.CancelAsync();
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs whether signing and sending finished or failed. It closes the dialog so
        /// AssinaDocumentos can continue, and opens the execution log first.
        /// </summary>
        private void bwSignAndUpload_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            waitFormAssina.Close();
       
            ExibirLogDeExecucao();
        }

        /// <summary>
        /// For type "PFX", it asks for a password (cancel throws) and loads the file in the format
        /// DetectCertFileFormat reports: 1 through LoadFromStream, 2 as PEM, 3 as PFX, anything
        /// else throws. For any other type, it returns the first certificate in the store whose
        /// common name equals nomeCert. With no match it returns the blank certificate created at
        /// the start.
        /// </summary>
        private TElX509Certificate CarregaCertificadoPreSelecionado(string tipoCert, string nomeCert)
        {
            RefreshSystemCertificateList();

            TElX509Certificate xCert = new TElX509Certificate();

            if (tipoCert == "PFX")
            {
                frmRequestPassword dlgRequestPassword = new frmRequestPassword();
                dlgRequestPassword.ShowDialog();
                if (dlgRequestPassword.DialogResult == DialogResult.Cancel)
                {
                    dlgRequestPassword.Dispose();
                    throw new System.Exception("A senha do certificado não foi informada!");
                }
                PassCert = dlgRequestPassword.tbInput.Text;
                dlgRequestPassword.Dispose();

                System.IO.FileStream vstrmBuffer = new System.IO.FileStream(nomeCert, System.IO.FileMode.Open);
                try
                {
                    int vintFormato = TElX509Certificate.DetectCertFileFormat(vstrmBuffer);
                    // Detection reads from the stream, so the position is rewound before loading.
                    vstrmBuffer.Position = 0;
                    switch (vintFormato)
                    {
                        case 1:
                            xCert.LoadFromStream(vstrmBuffer, 0);
                            break;
                        case 2:
                            xCert.LoadFromStreamPEM(vstrmBuffer, PassCert, 0);
                            break;
                        case 3:
                            xCert.LoadFromStreamPFX(vstrmBuffer, PassCert, 0);
                            break;
                        default:
                            throw new System.Exception("Não foi possivel carregar o certificado");
                    }
                }
                catch (System.Exception ex)
                {
                    // Rethrows with the message only. The finally block closes the file stream on
                    // both success and failure.
                    throw new System.Exception(ex.Message);
                }
                finally
                {
                    vstrmBuffer.Close();
                }
            }
            else
            {
                for (int i = 0; (i < this.SystemStore.Count); i++)
                {
                    if (this.SystemStore.get_Certificates(i).SubjectName.CommonName == nomeCert)
                    {
                        xCert = this.SystemStore.get_Certificates(i);
                        break;
                    }
                }
            }
            return xCert;
        }


        /// <summary>
        /// Restricts the store to the Windows "MY" personal store. EndUpdate runs even when Clear
        /// or Add throws, so the update bracket is always closed.
        /// </summary>
        private void RefreshSystemCertificateList()
        {
            SystemStore.SystemStores.BeginUpdate();
            try
            {
                this.SystemStore.SystemStores.Clear();
                SystemStore.SystemStores.Add("MY");
            }
            finally
            {
                this.SystemStore.SystemStores.EndUpdate();
            }
        }

        private void ExibirLogDeExecucao()
        {
            frmLogExecucao flogExecucao = new frmLogExecucao();
            flogExecucao.ShowDialog();                     
        }

        /// <summary>
        /// Shows the wait dialog modally while bw fills the list, and returns after
        /// bw_RunWorkerCompleted closes it. The dialog's status label is the worker argument, so
        /// loading can report on it.
        /// </summary>
        public void CarregaArquivos()
        {
            waitForm = new frmWait();
            waitForm.lblStatus.Text = "Carregando arquivos... Aguarde.";
            bw.RunWorkerAsync(waitForm.lblStatus);
            waitForm.ShowDialog();
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Takes the login, the list, the count label, the dialog's status label and the
                // current filter; Execute fills the rows.
                CarregaArquivos CarregaArquivos = new CarregaArquivos(LoginAtivo, lvwDocumentos, lblNumDocs, (Label)e.Argument, dtInicio, dtFim, CodigoDocumento);
                CarregaArquivos.Execute();
            }
            catch (Exception ex)
            {
                // A load error is shown, and RunWorkerCompleted closes the wait dialog. The list
                // keeps whatever was filled before the failure.
                bw.CancelAsync();
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            waitForm.Close();
        }

        /// <summary>
        /// Switches the list into a log layout: items are removed, checkboxes turned off, and the
        /// columns become icon, Data, Arquivo and Certificado, plus Mensagem Erro for the error
        /// log. Tag becomes "ERRO" or "SIGN", and double-click does nothing while it is non-empty.
        /// A new sorter is set because the old sort column may no longer exist.
        /// </summary>
        public void PreparaLViewlog(frmAbrirLog.tipoJanela tipolog)
        {
            lvwDocumentos.Items.Clear();
            lvwDocumentos.CheckBoxes = false;
            ColumnHeader colTipo = new ColumnHeader();
            colTipo.Text = "";
            colTipo.Width = 26;

            ColumnHeader colData = new ColumnHeader();
            colData.Text = "Data";
            colData.Width = 120;

            ColumnHeader colArquivo = new ColumnHeader();
            colArquivo.Text = "Arquivo";
            colArquivo.Width = 420;

            ColumnHeader colCert = new ColumnHeader();
            colCert.Text = "Certificado";
            colCert.Width = 420;

            if (tipolog == frmAbrirLog.tipoJanela.Erros)
            {
                lvwDocumentos.Tag = "ERRO";
                ColumnHeader colMsg = new ColumnHeader();
                colMsg.Text = "Mensagem Erro";
                colMsg.Width = 400;

                //Remove as colunas existentes 
                lvwDocumentos.Columns.Clear();

                //Adiciona as colunas ao listview
                lvwDocumentos.Columns.AddRange(new ColumnHeader[] { colTipo, colData, colArquivo, colCert, colMsg });
                
            }
            else
            {
                lvwDocumentos.Tag = "SIGN";
                //Remove as colunas existentes 
                lvwDocumentos.Columns.Clear();

                //Adiciona as colunas ao listview
                lvwDocumentos.Columns.AddRange(new ColumnHeader[] { colTipo, colData, colArquivo, colCert });
            }

            lvwColumnSorter = new ListViewColumnSorter();
            this.lvwDocumentos.ListViewItemSorter = lvwColumnSorter;

        }

        /// <summary>
        /// Clicking header column 0 toggles check or uncheck all rather than sorting.
        /// </summary>
        private void lvwDocumentos_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == 0)
            {
                MarcaDesmarcaItens();
                return;
            }

             if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                // A new column also flips the current direction instead of resetting it: after an
                // ascending sort on one column, clicking another sorts it descending.
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }

            // A column headed "Data" ("Data de Inclusão" in the document list) is compared as
            // dates. Every other column is compared as text.
            if (lvwDocumentos.Columns[e.Column].Text.StartsWith("Data"))
            {
                lvwColumnSorter.SortDataType = ListViewColumnSorter.ColumnDataType.LCDate;
            }
            else
            {
                lvwColumnSorter.SortDataType = ListViewColumnSorter.ColumnDataType.LCString;
            }
            // Perform the sort with these new sort options.
            this.lvwDocumentos.Sort();
            
        }

        private int TotalItensMarcados()
        {
            int iTotal = 0;

            foreach (ListViewItem lDocs in lvwDocumentos.Items)
            {
                if (lDocs.Checked)
                    iTotal++;
            }
            return iTotal;
        }

        private void menuAlterarSenha_Click(object sender, EventArgs e)
        {
            frmNovaSenha fAlteraSenha = new frmNovaSenha();
            fAlteraSenha.ShowDialog();
            fAlteraSenha.Dispose();
        }

        private void menuSobre_Click(object sender, EventArgs e)
        {
         frmSobre fSobre = new frmSobre();
         fSobre.ShowDialog();
        }

        private void menuAjudaOnLine_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/suporteAssinaweb.htm");
        }

        private void menuManual_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/Manuais/assina/Assinaweb.pdf");
        }

        private void menuVerAtualizacao_Click(object sender, EventArgs e)
        {
            // The wait cursor covers the synchronous update check. VerificaVersao catches its own
            // exceptions, so the cursor reset below is reached.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            VerificaVersao();

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void menuUltimaExecucao_Click(object sender, EventArgs e)
        {
            ExibirLogDeExecucao();
        }

        private void menuDocumentosTransacionados_Click(object sender, EventArgs e)
        {
            ExibirLogDeAssinaturas(frmAbrirLog.tipoJanela.Assinados);
        }

        private void menuErros_Click(object sender, EventArgs e)
        {
            ExibirLogDeAssinaturas(frmAbrirLog.tipoJanela.Erros);
        }

        #region "VERIFICA ATUALIZAÇÂO"

        /// <summary>
        /// Runs VerificaAtualizacao, built from the login key and the app version, through
        /// CommandHandler. Errors appear in a plain message box.
        /// </summary>
        private void VerificaVersao()
        {
            try
            {

                CommandHandler cmd = new CommandHandler();
                VerificaAtualizacao VerificaAtualizacao = new VerificaAtualizacao(_loginAtivo.Chave, Configuracoes.PegaVersaoApp());
                cmd.Run(VerificaAtualizacao);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

        }

        #endregion

        private void menuConfigurar_Click(object sender, EventArgs e)
        {
            ConfiguraSistema();
        }

        /// <summary>
        /// On OK, only the rows are reloaded through CarregaArquivos; the title and the delete
        /// button are not refreshed here.
        /// </summary>
        private void ConfiguraSistema()
        {
            frmConfigura fcfg = new frmConfigura();
            if (fcfg.ShowDialog() == DialogResult.OK)
            {
                CarregaArquivos();
            }
            fcfg.Dispose();
        }

        /// <summary>
        /// The header image index of column 0 records the last bulk action. If it is 0 (all were
        /// checked), the next click sets 1 and unchecks all. Any other value checks all and sets 0.
        /// </summary>
        private void MarcaDesmarcaItens()
        {
            if (lvwDocumentos.Columns[0].ImageIndex == 0)
            {
                lvwDocumentos.Columns[0].ImageIndex = 1;
                MarcarItens(false);
                return;
            }

            lvwDocumentos.Columns[0].ImageIndex = 0;
            MarcarItens(true);
            
        }

        private void MarcarItens(bool todos)
        {
            foreach (ListViewItem lview in lvwDocumentos.Items)
            {
                lview.Checked = todos;
            }
        }

        /// <summary>
        /// Column 0 only holds the check-all header, so any resize of it is cancelled and the width
        /// kept.
        /// </summary>
        private void lvwDocumentos_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                e.Cancel = true;
                e.NewWidth = lvwDocumentos.Columns[e.ColumnIndex].Width;
            }

        }

        /// <summary>
        /// Opens the downloaded PDF of the row under the cursor with the shell's default program.
        /// This happens only in the document layout (empty Tag), on a left-button double-click, for
        /// a row whose status reads "OK!". A missing file is reported with its full path, and
        /// exceptions are shown by the catch.
        /// </summary>
        private void lvwDocumentos_MouseDoubleClick(object sender, MouseEventArgs e)
        {         
            if (lvwDocumentos.Tag.ToString() == "")
            {
                try
                {
                    ListViewItem itemexec = lvwDocumentos.GetItemAt(e.X, e.Y);

                    if (e.Button == MouseButtons.Left)
                    {
                        if (itemexec.SubItems[5].Text == "OK!")
                        {                            
                            String vcodigoDocumento = itemexec.SubItems[2].Text;

                            FileInfo fInfo = new FileInfo(Configuracoes.GetPathTempdir() + vcodigoDocumento + ".PDF");

                            if (fInfo.Exists)
                            {
                                System.Diagnostics.Process.Start(fInfo.FullName);
                            }
                            else
                            {
                                MessageBox.Show("Arquivo " + fInfo.FullName + " não existe !", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout that builds the menus, toolbar and list and wires their events
        /// to the handlers above. Toolbar ImageIndex values point into ImageList1, so reordering
        /// that list changes which icon each button shows.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrincipal));
            this.menuPrincipal = new System.Windows.Forms.MainMenu(this.components);
            this.menuSistema = new System.Windows.Forms.MenuItem();
            this.menuAssinarDocumentos = new System.Windows.Forms.MenuItem();
            this.menuAlterarSenha = new System.Windows.Forms.MenuItem();
            this.menuSeparator2 = new System.Windows.Forms.MenuItem();
            this.menuConfigurar = new System.Windows.Forms.MenuItem();
            this.menuSeparator3 = new System.Windows.Forms.MenuItem();
            this.menuFechar = new System.Windows.Forms.MenuItem();
            this.menuExibir = new System.Windows.Forms.MenuItem();
            this.menuUltimaExecucao = new System.Windows.Forms.MenuItem();
            this.menuDocumentosTransacionados = new System.Windows.Forms.MenuItem();
            this.menuErros = new System.Windows.Forms.MenuItem();
            this.menuAjuda = new System.Windows.Forms.MenuItem();
            this.menuAjudaOnLine = new System.Windows.Forms.MenuItem();
            this.menuManual = new System.Windows.Forms.MenuItem();
            this.menuVerAtualizacao = new System.Windows.Forms.MenuItem();
            this.menuSeparator6 = new System.Windows.Forms.MenuItem();
            this.menuSobre = new System.Windows.Forms.MenuItem();
            this.lblNumDocs = new System.Windows.Forms.Label();
            this.menuVisualizar = new System.Windows.Forms.MenuItem();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmLogErro = new System.Windows.Forms.ContextMenu();
            this.mItemExcluirLogErro = new System.Windows.Forms.MenuItem();
            this.toolBarPrincipal = new System.Windows.Forms.ToolBar();
            this.toolBarUltimaExecucao = new System.Windows.Forms.ToolBarButton();
            this.toolBarDocumentosAssinados = new System.Windows.Forms.ToolBarButton();
            this.toolBarErros = new System.Windows.Forms.ToolBarButton();
            this.toolBarSeparator1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarExcluirArquivo = new System.Windows.Forms.ToolBarButton();
            this.toolBarAtualizarLista = new System.Windows.Forms.ToolBarButton();
            this.toolBarConfiguracao = new System.Windows.Forms.ToolBarButton();
            this.toolBarSeparator2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarBaixarParaAssinar = new System.Windows.Forms.ToolBarButton();
            this.toolBarAssinarEnviar = new System.Windows.Forms.ToolBarButton();
            this.toolBarFechar = new System.Windows.Forms.ToolBarButton();
            this.lvwDocumentos = new System.Windows.Forms.ListView();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // menuPrincipal
            // 
            this.menuPrincipal.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuSistema,
            this.menuExibir,
            this.menuAjuda});
            // 
            // menuSistema
            // 
            this.menuSistema.Index = 0;
            this.menuSistema.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuAssinarDocumentos,
            this.menuAlterarSenha,
            this.menuSeparator2,
            this.menuConfigurar,
            this.menuSeparator3,
            this.menuFechar});
            this.menuSistema.Text = "&Sistema";
            // 
            // menuAssinarDocumentos
            // 
            this.menuAssinarDocumentos.Index = 0;
            this.menuAssinarDocumentos.Text = "&Assinar Documentos";
            this.menuAssinarDocumentos.Click += new System.EventHandler(this.menuAssinarDocumentos_Click);
            // 
            // menuAlterarSenha
            // 
            this.menuAlterarSenha.Index = 1;
            this.menuAlterarSenha.Text = "&Alterar Senha Login";
            this.menuAlterarSenha.Click += new System.EventHandler(this.menuAlterarSenha_Click);
            // 
            // menuSeparator2
            // 
            this.menuSeparator2.Index = 2;
            this.menuSeparator2.Text = "-";
            // 
            // menuConfigurar
            // 
            this.menuConfigurar.Index = 3;
            this.menuConfigurar.Text = "&Configurar";
            this.menuConfigurar.Click += new System.EventHandler(this.menuConfigurar_Click);
            // 
            // menuSeparator3
            // 
            this.menuSeparator3.Index = 4;
            this.menuSeparator3.Text = "-";
            // 
            // menuFechar
            // 
            this.menuFechar.Index = 5;
            this.menuFechar.Shortcut = System.Windows.Forms.Shortcut.AltF4;
            this.menuFechar.Text = "&Fechar";
            this.menuFechar.Click += new System.EventHandler(this.menuFechar_Click);
            // 
            // menuExibir
            // 
            this.menuExibir.Index = 1;
            this.menuExibir.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuUltimaExecucao,
            this.menuDocumentosTransacionados,
            this.menuErros});
            this.menuExibir.Text = "&Exibir";
            // 
            // menuUltimaExecucao
            // 
            this.menuUltimaExecucao.Index = 0;
            this.menuUltimaExecucao.Text = "Última Execução";
            this.menuUltimaExecucao.Click += new System.EventHandler(this.menuUltimaExecucao_Click);
            // 
            // menuDocumentosTransacionados
            // 
            this.menuDocumentosTransacionados.Index = 1;
            this.menuDocumentosTransacionados.Text = "Relatório Documentos Assinados";
            this.menuDocumentosTransacionados.Click += new System.EventHandler(this.menuDocumentosTransacionados_Click);
            // 
            // menuErros
            // 
            this.menuErros.Index = 2;
            this.menuErros.Text = "Relatório Erros";
            this.menuErros.Click += new System.EventHandler(this.menuErros_Click);
            // 
            // menuAjuda
            // 
            this.menuAjuda.Index = 2;
            this.menuAjuda.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuAjudaOnLine,
            this.menuManual,
            this.menuVerAtualizacao,
            this.menuSeparator6,
            this.menuSobre});
            this.menuAjuda.Text = "&Ajuda";
            // 
            // menuAjudaOnLine
            // 
            this.menuAjudaOnLine.Index = 0;
            this.menuAjudaOnLine.Text = "Ajuda On-Line";
            this.menuAjudaOnLine.Click += new System.EventHandler(this.menuAjudaOnLine_Click);
            // 
            // menuManual
            // 
            this.menuManual.Index = 1;
            this.menuManual.Text = "Manual";
            this.menuManual.Click += new System.EventHandler(this.menuManual_Click);
            // 
            // menuVerAtualizacao
            // 
            this.menuVerAtualizacao.Index = 2;
            this.menuVerAtualizacao.Text = "Verificar Atualização";
            this.menuVerAtualizacao.Click += new System.EventHandler(this.menuVerAtualizacao_Click);
            // 
            // menuSeparator6
            // 
            this.menuSeparator6.Index = 3;
            this.menuSeparator6.Text = "-";
            // 
            // menuSobre
            // 
            this.menuSobre.Index = 4;
            this.menuSobre.Text = "Sobre...";
            this.menuSobre.Click += new System.EventHandler(this.menuSobre_Click);
            // 
            // lblNumDocs
            // 
            this.lblNumDocs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNumDocs.BackColor = System.Drawing.Color.Transparent;
            this.lblNumDocs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblNumDocs.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumDocs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNumDocs.Location = new System.Drawing.Point(8, 41);
            this.lblNumDocs.Name = "lblNumDocs";
            this.lblNumDocs.Size = new System.Drawing.Size(1403, 24);
            this.lblNumDocs.TabIndex = 2;
            this.lblNumDocs.Text = "0 Documentos a Assinar";
            this.lblNumDocs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // menuVisualizar
            // 
            this.menuVisualizar.Index = -1;
            this.menuVisualizar.Text = "";
            // 
            // ImageList1
            // 
            this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
            this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList1.Images.SetKeyName(0, "Exibir_ultima_execucao.png");
            this.ImageList1.Images.SetKeyName(1, "Exibir_docuemtnos_enviados.png");
            this.ImageList1.Images.SetKeyName(2, "Exibir_erros.png");
            this.ImageList1.Images.SetKeyName(3, "Atulizar_lista_documentos.png");
            this.ImageList1.Images.SetKeyName(4, "Configração_sistema.png");
            this.ImageList1.Images.SetKeyName(5, "");
            this.ImageList1.Images.SetKeyName(6, "Assinar_documentos.png");
            this.ImageList1.Images.SetKeyName(7, "relatorio_white.gif");
            this.ImageList1.Images.SetKeyName(8, "Fechar.png");
            this.ImageList1.Images.SetKeyName(9, "download_white.gif");
            this.ImageList1.Images.SetKeyName(10, "excluir.gif");
            // 
            // cmLogErro
            // 
            this.cmLogErro.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mItemExcluirLogErro});
            // 
            // mItemExcluirLogErro
            // 
            this.mItemExcluirLogErro.Index = 0;
            this.mItemExcluirLogErro.Text = "&Excluir Registro";
            // 
            // toolBarPrincipal
            // 
            this.toolBarPrincipal.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBarPrincipal.AutoSize = false;
            this.toolBarPrincipal.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarUltimaExecucao,
            this.toolBarDocumentosAssinados,
            this.toolBarErros,
            this.toolBarSeparator1,
            this.toolBarExcluirArquivo,
            this.toolBarAtualizarLista,
            this.toolBarConfiguracao,
            this.toolBarSeparator2,
            this.toolBarBaixarParaAssinar,
            this.toolBarAssinarEnviar,
            this.toolBarFechar});
            this.toolBarPrincipal.ButtonSize = new System.Drawing.Size(38, 39);
            this.toolBarPrincipal.DropDownArrows = true;
            this.toolBarPrincipal.ImageList = this.ImageList1;
            this.toolBarPrincipal.Location = new System.Drawing.Point(0, 0);
            this.toolBarPrincipal.Name = "toolBarPrincipal";
            this.toolBarPrincipal.ShowToolTips = true;
            this.toolBarPrincipal.Size = new System.Drawing.Size(1420, 38);
            this.toolBarPrincipal.TabIndex = 3;
            this.toolBarPrincipal.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarPrincipal_ButtonClick);
            // 
            // toolBarUltimaExecucao
            // 
            this.toolBarUltimaExecucao.ImageIndex = 0;
            this.toolBarUltimaExecucao.Name = "toolBarUltimaExecucao";
            this.toolBarUltimaExecucao.ToolTipText = "Exibir Última Execução";
            // 
            // toolBarDocumentosAssinados
            // 
            this.toolBarDocumentosAssinados.ImageIndex = 1;
            this.toolBarDocumentosAssinados.Name = "toolBarDocumentosAssinados";
            this.toolBarDocumentosAssinados.ToolTipText = "Exibir Documentos Assinados";
            // 
            // toolBarErros
            // 
            this.toolBarErros.ImageIndex = 2;
            this.toolBarErros.Name = "toolBarErros";
            this.toolBarErros.ToolTipText = "Exibir Erros";
            // 
            // toolBarSeparator1
            // 
            this.toolBarSeparator1.Name = "toolBarSeparator1";
            this.toolBarSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarExcluirArquivo
            // 
            this.toolBarExcluirArquivo.ImageIndex = 10;
            this.toolBarExcluirArquivo.Name = "toolBarExcluirArquivo";
            this.toolBarExcluirArquivo.ToolTipText = "Excluir Arquivo";
            // 
            // toolBarAtualizarLista
            // 
            this.toolBarAtualizarLista.ImageIndex = 3;
            this.toolBarAtualizarLista.Name = "toolBarAtualizarLista";
            this.toolBarAtualizarLista.ToolTipText = "Atualizar Lista de Documentos";
            // 
            // toolBarConfiguracao
            // 
            this.toolBarConfiguracao.ImageIndex = 4;
            this.toolBarConfiguracao.Name = "toolBarConfiguracao";
            this.toolBarConfiguracao.ToolTipText = "Configuração do Sistema";
            // 
            // toolBarSeparator2
            // 
            this.toolBarSeparator2.Name = "toolBarSeparator2";
            this.toolBarSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarBaixarParaAssinar
            // 
            this.toolBarBaixarParaAssinar.ImageIndex = 9;
            this.toolBarBaixarParaAssinar.Name = "toolBarBaixarParaAssinar";
            this.toolBarBaixarParaAssinar.ToolTipText = "Baixar para Assinar";
            // 
            // toolBarAssinarEnviar
            // 
            this.toolBarAssinarEnviar.ImageIndex = 6;
            this.toolBarAssinarEnviar.Name = "toolBarAssinarEnviar";
            this.toolBarAssinarEnviar.ToolTipText = "Assinar e Enviar";
            // 
            // toolBarFechar
            // 
            this.toolBarFechar.ImageIndex = 8;
            this.toolBarFechar.Name = "toolBarFechar";
            this.toolBarFechar.ToolTipText = "Fechar";
            // 
            // lvwDocumentos
            // 
            this.lvwDocumentos.AllowColumnReorder = true;
            this.lvwDocumentos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwDocumentos.BackColor = System.Drawing.Color.Gainsboro;
            this.lvwDocumentos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvwDocumentos.CheckBoxes = true;
            this.lvwDocumentos.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvwDocumentos.FullRowSelect = true;
            this.lvwDocumentos.GridLines = true;
            this.lvwDocumentos.Location = new System.Drawing.Point(8, 68);
            this.lvwDocumentos.Name = "lvwDocumentos";
            this.lvwDocumentos.Size = new System.Drawing.Size(1403, 618);
            this.lvwDocumentos.TabIndex = 4;
            this.lvwDocumentos.UseCompatibleStateImageBehavior = false;
            this.lvwDocumentos.View = System.Windows.Forms.View.Details;
            this.lvwDocumentos.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwDocumentos_ColumnClick);
            this.lvwDocumentos.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lvwDocumentos_ColumnWidthChanging);
            this.lvwDocumentos.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvwDocumentos_MouseDoubleClick);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "checked.gif");
            this.imageList2.Images.SetKeyName(1, "unchecked.gif");
            this.imageList2.Images.SetKeyName(2, "sign.gif");
            // 
            // frmPrincipal
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(224)))), ((int)(((byte)(222)))));
            this.ClientSize = new System.Drawing.Size(1420, 698);
            this.Controls.Add(this.lvwDocumentos);
            this.Controls.Add(this.toolBarPrincipal);
            this.Controls.Add(this.lblNumDocs);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.menuPrincipal;
            this.MinimumSize = new System.Drawing.Size(468, 292);
            this.Name = "frmPrincipal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Assina SeldeTia Web";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormPrincipal_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// toolBarPrincipal_ButtonClick compares the clicked button by reference against these
        /// fields.
        /// </summary>
        private ToolBarButton toolBarUltimaExecucao;
        private ToolBarButton toolBarDocumentosAssinados;
        private ToolBarButton toolBarAssinarEnviar;
        private ImageList imageList2;
        private ToolBarButton toolBarConfiguracao;
        private ToolBarButton toolBarBaixarParaAssinar;
        private ToolBarButton toolBarExcluirArquivo;

	}
}
