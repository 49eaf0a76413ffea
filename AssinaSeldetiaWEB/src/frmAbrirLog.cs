using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore.DAO;
using AssinaSeldetiaWEBCore.Util;

namespace AssinaSeldetiaWEB
{
    /// <summary>
    /// Asks a date range and lists the log rows of the active login (signed documents or
    /// errors) in frmPrincipal's list.
    /// </summary>
    public partial class frmAbrirLog : Form
    {
        public enum tipoJanela
        {
            Erros,
            Assinados
        }

        private tipoJanela _tipoJanela = tipoJanela.Assinados;

        public tipoJanela TipoJanela
        {
            get { return _tipoJanela; }
            set { _tipoJanela = value; }
        }

        public frmAbrirLog()
        {
            InitializeComponent();
            dtpInicio.Value = SuporteData.GetStartOfCurrentMonth();
            dtpFim.Value = DateTime.Today;
        }

        private void frmAbrirLog_Load(object sender, EventArgs e)
        {
            Text = (TipoJanela == tipoJanela.Erros) ? "Relatório Erros" : "Relatório Documentos Assinados";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                CarregaLog();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        internal void CarregaLog()
        {
            frmPrincipal principal = frmPrincipal.GetInstance();
            bool erros = (TipoJanela == tipoJanela.Erros);
            // The log's data column holds the time of day too, so the end date counts up to its
            // last second.
            List<LogInfo> logs = new Log().ObterListaDeLogs(principal.LoginAtivo.Id, erros ? "ERRO" : "SIGN",
                dtpInicio.Value.Date, dtpFim.Value.Date.AddDays(1).AddSeconds(-1));

            principal.PreparaLViewlog(TipoJanela);
            foreach (LogInfo log in logs)
            {
                ListViewItem item = principal.lvwDocumentos.Items.Add("");
                item.SubItems.Add(log.Data.ToString("dd/MM/yyyy HH:mm"));
                item.SubItems.Add(log.Arquivo);
                item.SubItems.Add(log.Certificado);
                if (erros)
                {
                    item.SubItems.Add(log.Erro);
                }
            }
        }
    }
}
