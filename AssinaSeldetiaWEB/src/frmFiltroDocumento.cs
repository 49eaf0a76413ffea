using System;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore.Util;

namespace AssinaSeldetiaWEB
{
    /// <summary>
    /// Asks the date range and the document code of the list; it starts on the current month.
    /// </summary>
    public partial class frmFiltroDocumento : Form
    {
        public DateTime DataInicio
        {
            get { return dtpInicio.Value.Date; }
        }

        public DateTime DataFim
        {
            get { return dtpFim.Value.Date; }
        }

        public string CodigoDocumento
        {
            get { return txtCodigoDocumento.Text.Trim(); }
        }

        public frmFiltroDocumento()
        {
            InitializeComponent();
            dtpInicio.Value = SuporteData.GetStartOfCurrentMonth();
            dtpFim.Value = SuporteData.GetEndOfCurrentMonth();
        }
    }
}
