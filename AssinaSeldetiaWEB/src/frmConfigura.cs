using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore.DAO;
using SBWinCertStorage;

namespace AssinaSeldetiaWEB
{
    public partial class frmConfigura : Form
    {
        /// <summary>
        /// The keys AssinaPDF_PAdES knows for the custom signature text, one for each line of
        /// clbCampos and in the same order. AssCustomFields keeps the checked ones joined by ';'.
        /// </summary>
        private static readonly string[] CAMPOS = {
            "FCertificate.SubjectName.CommonName",
            "FCertificate.SubjectName.Country",
            "FCertificate.SubjectName.EmailAddress",
            "FCertificate.SubjectName.Organization",
            "FCertificate.SubjectName.OrganizationUnit",
            "FCertificate.SerialNumber",
            "FCertificate.ValidFrom",
            "FCertificate.ValidTo",
            "URL de Validação" };

        private AssinaSeldetiaWEBCore.DAO.LoginInfo _login = frmPrincipal.GetInstance().LoginAtivo;

        public frmConfigura()
        {
            InitializeComponent();
        }

        private void frmConfigura_Load(object sender, EventArgs e)
        {
            // The personal store's common names are offered; any other name can be typed.
            TElWinCertStorage store = new TElWinCertStorage();
            store.SystemStores.Text = "MY";
            for (int i = 0; i < store.Count; i++)
                cboCertificado.Items.Add(store.get_Certificates(i).SubjectName.CommonName);

            ConfigInfo c = Config.GetConfig(_login.Id);
            if (c == null)
            {
                cboPagina.SelectedIndex = 0;
                return;
            }
            chkUsarProxy.Checked = c.UsarProxy;
            txtProxyUrl.Text = c.ProxyUrl;
            numProxyPorta.Value = c.ProxyPorta;
            chkProxyAutenticacao.Checked = c.ProxyAutenticacao;
            chkAutIntegradaWin.Checked = c.AutenticacaoIntegradaWindows;
            txtProxyUsuario.Text = c.ProxyUsuario;
            txtProxySenha.Text = c.ProxySenha;
            chkUsaCarimbo.Checked = c.UsaCarimboTempo;
            chkCarimboSsl.Checked = c.CarimboTempoSsl;
            txtCarimboUrl.Text = c.CarimboTempoUrl;
            numCarimboPorta.Value = c.CarimboTempoPorta;
            chkCarimboAutenticado.Checked = c.CarimboTempoAutenticado;
            txtCarimboUsuario.Text = c.CarimboTempoUsuario;
            txtCarimboSenha.Text = c.CarimboTempoSenha;
            chkAssVisivel.Checked = c.AssinaturaVisivel;
            cboPagina.SelectedIndex = c.AssinaturaPagina;
            txtMotivo.Text = c.AssinaturaMotivo;
            txtLocal.Text = c.AssinaturaLocal;
            chkPersonalizada.Checked = c.AssinaturaPersonalizada;
            numPosX.Value = c.AssinaturaPosX;
            numPosY.Value = c.AssinaturaPosY;
            numLargura.Value = c.AssinaturaLargura;
            numAltura.Value = c.AssinaturaAltura;
            chkCertificar.Checked = c.AssinaturaCertificada;
            numFonteTitulo.Value = (decimal)c.AssFonteTitulo;
            numFonteTimeStamp.Value = (decimal)c.AssFonteTimeStamp;
            numFonteSubtitulo.Value = (decimal)c.AssFonteSubtitulo;
            numFonteTexto.Value = (decimal)c.AssFonteTexto;
            chkAssCustom.Checked = c.AssCustom == "S";
            string[] campos = c.AssCustomFields.Split(';');
            for (int i = 0; i < CAMPOS.Length; i++)
                clbCampos.SetItemChecked(i, Array.IndexOf(campos, CAMPOS[i]) >= 0);
            chkSelecionaCertificado.Checked = c.SelecionaCertificado;
            if (c.TipoCertificado == "PFX")
            {
                rbPFX.Checked = true;
                txtCertificadoPFX.Text = c.NomeCertificado;
            }
            else
                cboCertificado.Text = c.NomeCertificado;
        }

        private void btnProcurar_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                txtCertificadoPFX.Text = openFileDialog1.FileName;
                rbPFX.Checked = true;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string nomeCertificado = rbPFX.Checked ? txtCertificadoPFX.Text.Trim() : cboCertificado.Text.Trim();
            // With SelecionaCertificado the certificate is chosen at each signing; otherwise the
            // configured one is loaded and must be named.
            if (!chkSelecionaCertificado.Checked && nomeCertificado == "")
            {
                MessageBox.Show("Certificado não informado!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ConfigInfo c = new ConfigInfo();
            c.Id = _login.Id;
            c.UsarProxy = chkUsarProxy.Checked;
            c.ProxyUrl = txtProxyUrl.Text;
            c.ProxyPorta = (int)numProxyPorta.Value;
            c.ProxyAutenticacao = chkProxyAutenticacao.Checked;
            c.AutenticacaoIntegradaWindows = chkAutIntegradaWin.Checked;
            c.ProxyUsuario = txtProxyUsuario.Text;
            c.ProxySenha = txtProxySenha.Text;
            c.UsaCarimboTempo = chkUsaCarimbo.Checked;
            c.CarimboTempoSsl = chkCarimboSsl.Checked;
            c.CarimboTempoUrl = txtCarimboUrl.Text;
            c.CarimboTempoPorta = (int)numCarimboPorta.Value;
            c.CarimboTempoAutenticado = chkCarimboAutenticado.Checked;
            c.CarimboTempoUsuario = txtCarimboUsuario.Text;
            c.CarimboTempoSenha = txtCarimboSenha.Text;
            c.AssinaturaVisivel = chkAssVisivel.Checked;
            c.AssinaturaPagina = cboPagina.SelectedIndex;
            c.AssinaturaMotivo = txtMotivo.Text;
            c.AssinaturaLocal = txtLocal.Text;
            c.AssinaturaPersonalizada = chkPersonalizada.Checked;
            c.AssinaturaPosX = (int)numPosX.Value;
            c.AssinaturaPosY = (int)numPosY.Value;
            c.AssinaturaLargura = (int)numLargura.Value;
            c.AssinaturaAltura = (int)numAltura.Value;
            c.AssinaturaCertificada = chkCertificar.Checked;
            c.AssFonteTitulo = (double)numFonteTitulo.Value;
            c.AssFonteTimeStamp = (double)numFonteTimeStamp.Value;
            c.AssFonteSubtitulo = (double)numFonteSubtitulo.Value;
            c.AssFonteTexto = (double)numFonteTexto.Value;
            c.AssCustom = chkAssCustom.Checked ? "S" : "N";
            List<string> campos = new List<string>();
            foreach (int i in clbCampos.CheckedIndices)
                campos.Add(CAMPOS[i]);
            c.AssCustomFields = string.Join(";", campos);
            c.SelecionaCertificado = chkSelecionaCertificado.Checked;
            c.TipoCertificado = rbPFX.Checked ? "PFX" : "WIN";
            c.NomeCertificado = nomeCertificado;

            if (Config.GetConfig(c.Id) == null)
                new Config().Incluir(c);
            else
                new Config().Alterar(c);
            this.DialogResult = DialogResult.OK;
        }
    }
}
