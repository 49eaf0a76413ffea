/*
 * Lazily builds one web service client per ServicoWS instance. It applies the proxy settings of
 * the given user's configuration only on the first call, and later calls return the same client
 * whatever id_usuario is passed.
 */
using System.Net;

namespace AssinaSeldetiaWEBCore
{
    public class ServicoWS
    {
        /// <summary>
        /// These are static, so every instance shares them, and each instance's first GetInstance
        /// call overwrites them.
        /// </summary>
        private static NetworkCredential _credential;
        private static WebProxy _proxy;

        private webreference.ServicoAssinaSeldeTia _instanceWS;

        public webreference.ServicoAssinaSeldeTia GetInstance(int id_usuario)
        {
            if (_instanceWS == null)
            {
                 _instanceWS = new webreference.ServicoAssinaSeldeTia();

                DAO.ConfigInfo configuracoes = DAO.Config.GetConfig(id_usuario);

                if (configuracoes.UsarProxy)
                {
                    _proxy = new WebProxy(configuracoes.ProxyUrl, configuracoes.ProxyPorta);

                    if (configuracoes.ProxyAutenticacao)
                    {
                        // Integrated authentication uses the process's default credentials;
                        // otherwise the configured user name and password are used.
                        if (configuracoes.AutenticacaoIntegradaWindows)
                        {
                            _proxy.Credentials = CredentialCache.DefaultCredentials;
                        }
                        else
                        {
                            _credential = new NetworkCredential(configuracoes.ProxyUsuario, configuracoes.ProxySenha);
                            _proxy.Credentials = _credential;
                        }
                    }

                    _instanceWS.Proxy = _proxy;
                }
                else
                {
                    _instanceWS.UseDefaultCredentials = true;
                }
            }
            
            return _instanceWS;
        }

    }
}
