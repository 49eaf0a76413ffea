using System.Windows.Forms;

namespace AssinaSeldetiaWEB
{
    /// <summary>
    /// The modal box shown while the list loads; the worker's completion closes it.
    /// </summary>
    public partial class frmWait : Form
    {
        public frmWait()
        {
            InitializeComponent();
        }
    }
}
