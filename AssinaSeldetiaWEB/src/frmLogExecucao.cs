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
            try
            {
                txtLog.Text = File.ReadAllText(Configuracoes.PegaCaminhoApp() + @"LOG\AssinaSeldeTiaWeb.log");
            }
            catch (IOException)
            {
                txtLog.Text = "Nenhuma execução registrada.";
            }
            txtLog.Select(0, 0);
        }

        private void btnFechar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
