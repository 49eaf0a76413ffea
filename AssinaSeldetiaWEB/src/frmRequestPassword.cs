using System.Windows.Forms;

namespace AssinaSeldetiaWEB
{
    /// <summary>
    /// Asks the password of the configured PFX; OK or Cancel come back as the DialogResult.
    /// </summary>
    public partial class frmRequestPassword : Form
    {
        public frmRequestPassword()
        {
            InitializeComponent();
        }
    }
}
