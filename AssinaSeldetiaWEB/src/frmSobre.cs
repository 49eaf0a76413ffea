using System.Windows.Forms;
using AssinaSeldetiaWEBCore;

namespace AssinaSeldetiaWEB
{
    /// <summary>
    /// The program's name and the installed version.
    /// </summary>
    public partial class frmSobre : Form
    {
        public frmSobre()
        {
            InitializeComponent();
            lblVersao.Text = "Versão " + Configuracoes.PegaVersaoApp();
        }
    }
}
