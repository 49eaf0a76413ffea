using System;

namespace AssinaSeldetiaWEBCore.Util
{
    /// <summary>
    /// Classe que representa a exceção: CampoObrigatorio.
    /// </summary>
    public class CampoObrigatorioException : ApplicationException
    {
        #region Construtores

        /// <summary>
        /// Derives from ApplicationException, so handlers for ApplicationException or Exception
        /// also catch it.
        /// </summary>
        public CampoObrigatorioException() { }
        public CampoObrigatorioException(string message) : base(message) 
        {

        }

        #endregion Construtores
    }
}
