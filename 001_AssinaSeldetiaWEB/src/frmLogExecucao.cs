using System;
using System.IO;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore;

namespace AssinaSeldetiaWEB
{
    /// <summary>
    /// Shows, read-only, the execution log that LogApp.GravaLog writes under the install folder.
    /// </summary>
    public partial class frmLogExecucao : Form
    {
        public frmLogExecucao()
        {
            InitializeComponent();
            string arquivo = Configuracoes.PegaCaminhoApp() + @"LOG\AssinaSeldeTiaWeb.log";
            txtLog.Text = File.Exists(arquivo) ? File.ReadAllText(arquivo) : "Nenhuma execução registrada.";
            txtLog.Select(0, 0);
        }

        private void btnFechar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
