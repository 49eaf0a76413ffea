/*
 * Reads and writes installation settings stored in the application's key under HKEY_LOCAL_MACHINE,
 * formats an XML error into "code : message" text, and builds working folders below the install
 * path. PegaCaminhoApp always returns a path ending in a backslash. The GetPath methods append a
 * folder name and a separator to it, and create the folder if it does not exist. A missing key is
 * turned into a ConfigurationErrorsException only in PegaCaminhoApp and PegaVersaoApp; the other
 * registry methods let the raw exception reach the caller.
 */
namespace AssinaSeldetiaWEBCore
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using Microsoft.Win32;

    public class Configuracoes
    {
        private const string CONFIGURATION_INCORRECT_VERSION = "Versão do Microsoft Data Access incorreta. Versao [{0}] Entre no site de SeldeTia e baixa o arquivo de instalação.";
        private const string CONFIGURATION_NOT_FOUND_MDAC = "Microsoft Data Access não instalado. Entre no site de SeldeTia e baixa o arquivo de instalação.";
        /// <summary>
        /// {0} receives a description of the setting. Both reading methods pass "Caminho
        /// Instalação".
        /// </summary>
        private const string CONFIGURATION_NOT_FOUND_MESSAGE = "Chave de configuração [{0}] não encontrada.";

        public static string PegaCaminhoApp()
        {
            try
            {
                string caminho = "";
                string subkey = @"SOFTWARE\SeldeTia\Assina SeldeTia Web";
                // OpenSubKey returns null for a missing key, and GetValue returns null for a
                // missing value. Either case ends in a NullReferenceException, which the catch
                // below turns into a configuration error.
                using (RegistryKey chave = Registry.LocalMachine.OpenSubKey(subkey))
                    caminho = (string)chave.GetValue("Caminho Inst");
                // Guarantees a trailing backslash, so "C:\App" becomes "C:\App\" and folder names
                // can be appended directly.
                if (caminho.EndsWith(@"\") == false)
                    caminho += @"\";
                return caminho;
            }
            catch (System.Configuration.ConfigurationException)
            {
                throw new System.Configuration.ConfigurationErrorsException(
                string.Format(CONFIGURATION_NOT_FOUND_MESSAGE, "Caminho Instalação"));
            }
            catch (System.NullReferenceException)
            {
                throw new System.Configuration.ConfigurationErrorsException(
                string.Format(CONFIGURATION_NOT_FOUND_MESSAGE, "Caminho Instalação"));
            }
        }

        public static string PegaVersaoApp()
        {
            try
            {
                String subkey = @"SOFTWARE\SeldeTia\Assina SeldeTia Web";
                // A missing key throws and is converted below. A key without a "Versao" value
                // returns null without any exception.
                return (string)Registry.LocalMachine.OpenSubKey(subkey).GetValue("Versao");
            }
            catch (System.Configuration.ConfigurationException)
            {
                throw new System.Configuration.ConfigurationErrorsException(
                string.Format(CONFIGURATION_NOT_FOUND_MESSAGE, "Caminho Instalação"));
            }
            catch (System.NullReferenceException)
            {
                throw new System.Configuration.ConfigurationErrorsException(
                string.Format(CONFIGURATION_NOT_FOUND_MESSAGE, "Caminho Instalação"));
            }
        }

        public static string PegaVerificaBase()
        {
            String subkey = @"SOFTWARE\SeldeTia\Assina SeldeTia Web";
            // Nothing is caught here. A missing key raises a NullReferenceException to the caller,
            // and a missing value returns null.
            return (string)Registry.LocalMachine.OpenSubKey(subkey).GetValue("Verifica Base");
        }

        public static void SetaVerificaBase(string verificaBase)
        {
            String subkey = @"SOFTWARE\SeldeTia\Assina SeldeTia Web";
            // The key is opened writable. If the key is missing, chave is null and SetValue
            // throws.
            using (RegistryKey chave = Registry.LocalMachine.OpenSubKey(subkey, true))
                chave.SetValue("Verifica Base", verificaBase);
        }

        /// <summary>
        /// Expects a first erro element with codigo and mensagem children. For example,
        /// "&lt;erro&gt;&lt;codigo&gt;012&lt;/codigo&gt;&lt;mensagem&gt;x&lt;/mensagem&gt;&lt;/erro&gt;"
        /// gives "12 : x". A parse failure, a missing element or a non-numeric code returns "Função
        /// trataErro : " plus the exception message instead of throwing.
        /// </summary>
        public static string trataErro(string xmlerro)
        {
            string Erro = "";
            int codigo = 0;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlerro);

                XmlNode xl = xmlDoc.GetElementsByTagName("erro")[0];

                codigo = Int32.Parse(xl["codigo"].InnerText);
                Erro = xl["mensagem"].InnerXml;

                return codigo.ToString() + " : " + Erro;

            }
            catch (Exception ex)
            {
                return "Função trataErro : " + ex.Message;
            }

        }

        /// <summary>
        /// The only effect is setting "Verifica Base" to "N". Failures are shown in a message box
        /// and are not propagated.
        /// </summary>
        public static void AtualizaBase()
        {
            DataSet TempDataSet = new DataSet();
            DataColumn Coluna = new DataColumn();

            try
            {
                SetaVerificaBase("N");
            }
            catch (OleDbException ex)
            {
                MessageBox.Show(ex.TargetSite + " - "+ ex.Message, "Erro");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.TargetSite + " - "+ex.Message, "Erro");
            }
        }

        /// <summary>
        /// An install path of "C:\App\" gives "C:\App\TEMPHTML\". Each call reads the registry
        /// again through PegaCaminhoApp.
        /// </summary>
        public static string GetPathHtmlTempdir()
        {
            string dir = PegaCaminhoApp() + "TEMPHTML" + Path.DirectorySeparatorChar;

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            return dir;
        }

        public static string GetPathTempdir()
        {
            string dir = PegaCaminhoApp() + "TEMP" + Path.DirectorySeparatorChar;

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            return dir;
        }

        public static string GetPathAssinados()
        {
            string dir = PegaCaminhoApp() + "ASSINADOS" + Path.DirectorySeparatorChar;

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            return dir;
        }

    }
}
