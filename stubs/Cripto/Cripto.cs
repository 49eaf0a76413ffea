// Stand-in for the maker's Cripto library (GeraString: the document id of the validation link).
using System;
using System.Text;

namespace Cripto
{
    public class Cripto
    {
        /// <summary>
        /// status "OK" and, in retorno, cliente and documento joined by '|' in URL-safe Base64;
        /// status holds the refusal when either is empty.
        /// </summary>
        public static void GeraString(string cliente, string documento, ref string status, ref string retorno)
        {
            retorno = "";
            if (string.IsNullOrEmpty(cliente) || string.IsNullOrEmpty(documento))
            {
                status = "Cliente e documento são obrigatórios para gerar a URL de validação.";
                return;
            }
            retorno = Convert.ToBase64String(Encoding.UTF8.GetBytes(cliente + "|" + documento)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            status = "OK";
        }
    }
}
