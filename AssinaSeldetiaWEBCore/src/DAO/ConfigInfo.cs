/*
 * Carries one set of settings between Config and its callers: Config.GetConfig fills the
 * properties from a config row, and Config.Incluir and Config.Alterar read them to build their
 * parameters.
 */
namespace AssinaSeldetiaWEBCore.DAO
{
    public class ConfigInfo
    {
        /// <summary>
        /// Leaves every property at its default: 0 for numbers, false for flags and null for
        /// strings. AssCustom and AssCustomFields must be set before the object is passed to
        /// Incluir or Alterar, since those methods call Trim on them.
        /// </summary>
        public ConfigInfo()
        {
        }

        public int Id { get; set; }
        public bool UsarProxy { get; set; }
        public string ProxyUrl { get; set; }
        public int ProxyPorta { get; set; }
        public bool ProxyAutenticacao { get; set; }
        public bool AutenticacaoIntegradaWindows { get; set; }
        public string ProxyUsuario { get; set; }
        public string ProxySenha { get; set; }
        public bool UsaCarimboTempo { get; set; }
        public bool CarimboTempoSsl { get; set; }
        public string CarimboTempoUrl { get; set; }
        public int CarimboTempoPorta { get; set; }
        public bool CarimboTempoAutenticado { get; set; }
        public string CarimboTempoUsuario { get; set; }
        public string CarimboTempoSenha { get; set; }
        public bool AssinaturaVisivel { get; set; }
        public int AssinaturaPagina { get; set; }
        public int AssinaturaPosicao { get; set; }
        public string AssinaturaPathImagem { get; set; }
        public string AssinaturaMotivo { get; set; }
        public string AssinaturaLocal { get; set; }
        public bool AssinaturaPersonalizada { get; set; }
        public int AssinaturaPosX { get; set; }
        public int AssinaturaPosY { get; set; }
        public int AssinaturaLargura { get; set; }
        public int AssinaturaAltura { get; set; }
        public bool AssinaturaCertificada { get; set; }
        public bool SelecionaCertificado { get; set; }
        public string TipoCertificado { get; set; }
        public string NomeCertificado { get; set; }
        /// <summary>
        /// Font sizes stored in ass_fonte1 through ass_fonte4. A value of 0 after GetConfig can
        /// mean that the column was NULL.
        /// </summary>
        public double AssFonteTitulo { get; set; }
        public double AssFonteTimeStamp { get; set; }
        public double AssFonteSubtitulo { get; set; }
        public double AssFonteTexto { get; set; }
        public string AssCustom { get; set; }
        public string AssCustomFields { get; set; }
    }
}
