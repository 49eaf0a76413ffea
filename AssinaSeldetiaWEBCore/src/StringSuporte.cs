/*
 * Builds literal fragments for SQL text: a quoted string with its quotes escaped, and a date in
 * en-US format between '#' marks.
 */
using System;
using System.Globalization;

namespace AssinaSeldetiaWEBCore
{
    public class StringSuporte
    {
        #region Plic
        /// <summary>
        /// Coloca aspas no comando.
        /// </summary>
        /// <param name="argumento">String por exemplo, nome : "João";</param>
        /// <returns>'João'</returns>
        public static string Plic(string argumento)
        {
            // Doubling each quote keeps the value a single literal: "O'Neil" becomes "'O''Neil'".
            return "'" + argumento.Replace("'", "''") + "'";
        } 
        #endregion

        #region DateTimeAccess
        internal static string DateTimeAccess(DateTime data)
        {
            CultureInfo ci = new CultureInfo("en-US");
            return "#" + data.ToString(ci) + "#";
        }
        #endregion
    }
}
