/*
 * Plain data holder for a report's client, service and header/footer display setting. Each value
 * is a string that starts empty and is read and written through its property with no checks.
 */
using System.Data.SQLite;
using System.Windows.Forms;


namespace AssinaSeldetiaWEBCore.DAO
{
    public class ClienteLaudo
    {
        private string _cliente = "";
        private string _servico = "";
        private string _mostracabrodape = "";


        public string Cliente
        {
            get { return _cliente; }
            set { _cliente = value; }
        }

        public string Servico
        {
            get { return _servico; }
            set { _servico = value; }
        }

        public string MostraCabRodape
        {
            get { return _mostracabrodape; }
            set { _mostracabrodape = value; }
        }

    }

}
