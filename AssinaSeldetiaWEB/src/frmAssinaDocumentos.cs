using System.Windows.Forms;
using SBX509;

namespace AssinaSeldetiaWEB
{
    /// <summary>
    /// The modal progress box of the download and of the sign-and-send workers. It carries what
    /// the worker needs (the list, the certificate and its PFX) and the worker's completion closes it.
    /// </summary>
    public partial class frmAssinaDocumentos : Form
    {
        private ListView _listaDocumentos;
        private TElX509Certificate _certificado;
        private string _certificadoPFX = "";
        private string _senhaCertificadoPFX = "";

        public ListView ListaDocumentos
        {
            get { return _listaDocumentos; }
            set { _listaDocumentos = value; }
        }

        public TElX509Certificate Certificado
        {
            get { return _certificado; }
            set { _certificado = value; }
        }

        public string CertificadoPFX
        {
            get { return _certificadoPFX; }
            set { _certificadoPFX = value; }
        }

        public string SenhaCertificadoPFX
        {
            get { return _senhaCertificadoPFX; }
            set { _senhaCertificadoPFX = value; }
        }

        public frmAssinaDocumentos()
        {
            InitializeComponent();
        }
    }
}
