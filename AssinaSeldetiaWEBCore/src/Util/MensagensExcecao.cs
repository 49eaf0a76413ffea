using AssinaSeldetiaWEBCore.Util;

namespace AssinaSeldetiaWEBCore.Util
{
    /// <summary>
    /// Classe que representa as mensagens de exceções.
    /// </summary>
    public class MensagensExcecao
    {
        public MensagensExcecao() { }

        /// <summary>
        /// {0} is a String.Format placeholder for the field name, shown inside quotes.
        /// </summary>
        public const string MSG_CAMPO_OBRIGATORIO = "O campo \"{0}\" é obrigatório.";
        public const string MSG_ALERTA = "Atenção";
        public const string MSG_ERRO = "Erro";
    }
}
