/*
 * Stores and loads one settings row in a SQLite table named config, keyed by an integer id and
 * covering the proxy_, ctempo_, ass_ and certificate columns. Incluir, Alterar and Excluir each
 * build an array of named SQLiteParameter objects and pass it with one of the SQL constants to
 * SQLiteHelper.ExecuteNonQuery on SQLiteHelper.CONN_STRING. GetConfig runs the SELECT through
 * SQLiteHelper.ExecuteReader and copies the row into a new ConfigInfo, converting each column with
 * Conversor. Three things must stay in step: the SQL text, the PARM_ constants and the positional
 * Value assignments. Each placeholder needs a parameter with the same name, and each array index
 * must receive the property that matches that name.
 */
using System.Data.SQLite;
using System.Data;
using System;

namespace AssinaSeldetiaWEBCore.DAO
{
    /// <summary>
    /// Has no instance fields, so the instance methods only need an object to be called. Every
    /// method runs its statement through SQLiteHelper with the same connection string, so calls can
    /// come in any order and from separate instances.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Reads all 34 columns for one id. GetConfig looks up every one of these names on the
        /// reader, so dropping a column from this list makes that lookup throw at run time.
        /// </summary>
        private const string SELECT_CONFIG = "SELECT id, usar_proxy, proxy_url, proxy_porta, proxy_autenticacao, proxy_aut_integrada_win," +
                                                "proxy_usuario, proxy_senha, usa_ctempo, ctempo_ssl, ctempo_url, ctempo_porta, ctempo_autenticado, ctempo_usuario, ctempo_senha," +
                                                "ass_visivel, ass_pagina, ass_motivo, ass_local, ass_personalizada, ass_posx, ass_posy, ass_largura, ass_altura, " +
                                                "certificar_doc, seleciona_certificado, tipo_certificado, nome_certificado, " +
                                                "ass_fonte1, ass_fonte2, ass_fonte3, ass_fonte4, ass_custom, ass_custom_fields " +
                                                "FROM config " +
                                                "WHERE id=@id";

        /// <summary>
        /// Inserts a full row with an explicit id, so the caller chooses the key. The 34
        /// placeholders are bound by name to the 34 parameters built in Incluir.
        /// </summary>
        private const string INSERT_CONFIG = "INSERT INTO config (id, usar_proxy, proxy_url, proxy_porta, proxy_autenticacao, proxy_aut_integrada_win,proxy_usuario, proxy_senha, usa_ctempo, ctempo_ssl, ctempo_url, ctempo_porta, ctempo_autenticado, ctempo_usuario, ctempo_senha," +
                                                "ass_visivel, ass_pagina, ass_motivo, ass_local, ass_personalizada, ass_posx, ass_posy, ass_largura, ass_altura, certificar_doc, " +
                                                "seleciona_certificado, tipo_certificado, nome_certificado," +
                                                "ass_fonte1, ass_fonte2, ass_fonte3, ass_fonte4, ass_custom, ass_custom_fields" +
                                                ") " +
                                                "VALUES (@id, @usar_proxy, @proxy_url, @proxy_porta, @proxy_autenticacao, @proxy_aut_integrada_win, @proxy_usuario, " +
                                                    "@proxy_senha, @usa_ctempo, @ctempo_ssl, @ctempo_url, @ctempo_porta, @ctempo_autenticado, @ctempo_usuario, " +
                                                    "@ctempo_senha,@ass_visivel, @ass_pagina, @ass_motivo, @ass_local, @ass_personalizada, @ass_posx, @ass_posy, @ass_largura, @ass_altura, @certificar_doc, " +
                                                "@seleciona_certificado, @tipo_certificado, @nome_certificado," +
                                                "@ass_fonte1, @ass_fonte2, @ass_fonte3, @ass_fonte4, @ass_custom, @ass_custom_fields)";

        private const string UPDATE_CONFIG = "UPDATE config SET usar_proxy=@usar_proxy, proxy_url=@proxy_url, proxy_porta=@proxy_porta, proxy_autenticacao=@proxy_autenticacao, proxy_aut_integrada_win=@proxy_aut_integrada_win, " +
                                                "proxy_usuario=@proxy_usuario, proxy_senha=@proxy_senha, usa_ctempo=@usa_ctempo, ctempo_ssl=@ctempo_ssl, ctempo_url=@ctempo_url, ctempo_porta=@ctempo_porta, ctempo_autenticado=@ctempo_autenticado, " +
                                                "ctempo_usuario=@ctempo_usuario, ctempo_senha=@ctempo_senha, ass_visivel=@ass_visivel, ass_pagina=@ass_pagina, ass_motivo=@ass_motivo, ass_local=@ass_local, ass_personalizada=@ass_personalizada, " +
                                                "ass_posx=@ass_posx, ass_posy=@ass_posy, ass_largura=@ass_largura, ass_altura=@ass_altura, " +
                                                "certificar_doc=@certificar_doc, seleciona_certificado=@seleciona_certificado, tipo_certificado=@tipo_certificado, nome_certificado=@nome_certificado, " +
                                                "ass_fonte1=@ass_fonte1, ass_fonte2=@ass_fonte2, ass_fonte3=@ass_fonte3, ass_fonte4=@ass_fonte4, ass_custom=@ass_custom, ass_custom_fields=@ass_custom_fields " +
                                                "WHERE id=@id";

        /// <summary>
        /// Deletes at most the rows whose id matches; no match deletes nothing.
        /// </summary>
        private const string DELETE_CONFIG = "DELETE FROM config WHERE id=@id";

        /// <summary>
        /// Placeholder names shared by the SQL constants and the parameter arrays. Each value must
        /// match the text after @ in the SQL exactly, or that placeholder does not receive its
        /// value. They are protected, so derived classes can reuse them.
        /// </summary>
        protected const string PARM_ID = "@id";
        protected const string PARM_USAR_PROXY = "@usar_proxy";
        protected const string PARM_PROXY_URL = "@proxy_url";
        protected const string PARM_PROXY_PORTA = "@proxy_porta";
        protected const string PARM_PROXY_AUTENTICACAO = "@proxy_autenticacao";
        protected const string PARM_PROXY_AUT_INTEGRADA_WIN = "@proxy_aut_integrada_win";
        /// <summary>
        /// PARM_USUARIO and PARM_SENHA bind the proxy_usuario and proxy_senha columns; the ctempo
        /// credentials have their own PARM_CTEMPO_ constants.
        /// </summary>
        protected const string PARM_USUARIO = "@proxy_usuario";
        protected const string PARM_SENHA = "@proxy_senha";
        protected const string PARM_USA_CTEMPO = "@usa_ctempo";
        protected const string PARM_CTEMPO_SSL = "@ctempo_ssl";
        protected const string PARM_CTEMPO_URL = "@ctempo_url";
        protected const string PARM_CTEMPO_PORTA = "@ctempo_porta";
        protected const string PARM_CTEMPO_AUTENTICADO = "@ctempo_autenticado";
        protected const string PARM_CTEMPO_USUARIO = "@ctempo_usuario";
        protected const string PARM_CTEMPO_SENHA = "@ctempo_senha";
        protected const string PARM_ASS_VISIVEL = "@ass_visivel";
        protected const string PARM_ASS_PAGINA = "@ass_pagina";
        protected const string PARM_ASS_MOTIVO = "@ass_motivo";
        protected const string PARM_ASS_LOCAL = "@ass_local";
        protected const string PARM_ASS_PERSONALIZADA = "@ass_personalizada";
        protected const string PARM_ASS_POSX = "@ass_posx";
        protected const string PARM_ASS_POSY = "@ass_posy";
        protected const string PARM_ASS_LARGURA = "@ass_largura";
        protected const string PARM_ASS_ALTURA = "@ass_altura";
        protected const string PARM_CERTIFICAR_DOC = "@certificar_doc";
        protected const string PARM_SELECIONA_CERTIFICADO = "@seleciona_certificado";
        protected const string PARM_TIPO_CERTIFICADO = "@tipo_certificado";
        protected const string PARM_NOME_CERTIFICADO = "@nome_certificado";
        protected const string PARM_ASS_FONTE1 = "@ass_fonte1";
        protected const string PARM_ASS_FONTE2 = "@ass_fonte2";
        protected const string PARM_ASS_FONTE3 = "@ass_fonte3";
        protected const string PARM_ASS_FONTE4 = "@ass_fonte4";
        protected const string PARM_ASS_CUSTOM = "@ass_custom";
        protected const string PARM_ASS_CUSTOM_FIELDS = "@ass_custom_fields";

        /// <summary>
        /// Inserts context as a new row. Values are assigned by array position, so index 0 is id
        /// and index 33 is ass_custom_fields, in the same order as the array literal. Adding or
        /// moving an entry in the literal without renumbering the assignments below would bind
        /// properties to the wrong names. AssCustom and AssCustomFields must not be null, because
        /// Trim is called on them before the insert.
        /// </summary>
        public void Incluir(ConfigInfo context)
        {
            // Declares a type per parameter: Int32 for id, ports, page, position and size, Boolean
            // for the flags, Double for the four ass_fonte values and String for text.
            // tipo_certificado is declared with size 3 and ass_custom with size 1.
            SQLiteParameter[] dataParameters = new SQLiteParameter[] {
                                    new SQLiteParameter(PARM_ID, DbType.Int32),
                                    new SQLiteParameter(PARM_USAR_PROXY, DbType.Boolean),
                                    new SQLiteParameter(PARM_PROXY_URL, DbType.String, 255),
                                    new SQLiteParameter(PARM_PROXY_PORTA, DbType.Int32),
                                    new SQLiteParameter(PARM_PROXY_AUTENTICACAO, DbType.Boolean),
                                    new SQLiteParameter(PARM_PROXY_AUT_INTEGRADA_WIN, DbType.Boolean),
                                    new SQLiteParameter(PARM_USUARIO, DbType.String, 50),
                                    new SQLiteParameter(PARM_SENHA, DbType.String, 30),
                                    new SQLiteParameter(PARM_USA_CTEMPO, DbType.Boolean),
                                    new SQLiteParameter(PARM_CTEMPO_SSL, DbType.Boolean),
                                    new SQLiteParameter(PARM_CTEMPO_URL, DbType.String, 255),
                                    new SQLiteParameter(PARM_CTEMPO_PORTA, DbType.Int32),
                                    new SQLiteParameter(PARM_CTEMPO_AUTENTICADO, DbType.Boolean),
                                    new SQLiteParameter(PARM_CTEMPO_USUARIO, DbType.String, 50),
                                    new SQLiteParameter(PARM_CTEMPO_SENHA, DbType.String, 30),
                                    new SQLiteParameter(PARM_ASS_VISIVEL, DbType.Boolean),
                                    new SQLiteParameter(PARM_ASS_PAGINA, DbType.Int32),
                                    new SQLiteParameter(PARM_ASS_MOTIVO, DbType.String, 255),
                                    new SQLiteParameter(PARM_ASS_LOCAL, DbType.String, 50),
                                    new SQLiteParameter(PARM_ASS_PERSONALIZADA, DbType.Boolean),
                                    new SQLiteParameter(PARM_ASS_POSX, DbType.Int32),
                                    new SQLiteParameter(PARM_ASS_POSY, DbType.Int32),
                                    new SQLiteParameter(PARM_ASS_LARGURA, DbType.Int32),
                                    new SQLiteParameter(PARM_ASS_ALTURA, DbType.Int32),
                                    new SQLiteParameter(PARM_CERTIFICAR_DOC, DbType.Boolean),
                                    new SQLiteParameter(PARM_SELECIONA_CERTIFICADO, DbType.Boolean),
                                    new SQLiteParameter(PARM_TIPO_CERTIFICADO, DbType.String, 3),
                                    new SQLiteParameter(PARM_NOME_CERTIFICADO, DbType.String, 255),
                                    new SQLiteParameter(PARM_ASS_FONTE1, DbType.Double),
                                    new SQLiteParameter(PARM_ASS_FONTE2, DbType.Double),
                                    new SQLiteParameter(PARM_ASS_FONTE3, DbType.Double),
                                    new SQLiteParameter(PARM_ASS_FONTE4, DbType.Double),
                                    new SQLiteParameter(PARM_ASS_CUSTOM, DbType.String, 1),
                                    new SQLiteParameter(PARM_ASS_CUSTOM_FIELDS, DbType.String)
                    };

            dataParameters[0].Value = context.Id;
            dataParameters[1].Value = context.UsarProxy;
            dataParameters[2].Value = context.ProxyUrl;
            dataParameters[3].Value = context.ProxyPorta;
            dataParameters[4].Value = context.ProxyAutenticacao;
            dataParameters[5].Value = context.AutenticacaoIntegradaWindows;
            dataParameters[6].Value = context.ProxyUsuario;
            dataParameters[7].Value = context.ProxySenha;
            dataParameters[8].Value = context.UsaCarimboTempo;
            dataParameters[9].Value = context.CarimboTempoSsl;
            dataParameters[10].Value = context.CarimboTempoUrl;
            dataParameters[11].Value = context.CarimboTempoPorta;
            dataParameters[12].Value = context.CarimboTempoAutenticado;
            dataParameters[13].Value = context.CarimboTempoUsuario;
            dataParameters[14].Value = context.CarimboTempoSenha;
            dataParameters[15].Value = context.AssinaturaVisivel;
            dataParameters[16].Value = context.AssinaturaPagina;
            dataParameters[17].Value = context.AssinaturaMotivo;
            dataParameters[18].Value = context.AssinaturaLocal;
            dataParameters[19].Value = context.AssinaturaPersonalizada;
            dataParameters[20].Value = context.AssinaturaPosX;
            dataParameters[21].Value = context.AssinaturaPosY;
            dataParameters[22].Value = context.AssinaturaLargura;
            dataParameters[23].Value = context.AssinaturaAltura;
            dataParameters[24].Value = context.AssinaturaCertificada;
            dataParameters[25].Value = context.SelecionaCertificado;
            dataParameters[26].Value = context.TipoCertificado;
            dataParameters[27].Value = context.NomeCertificado;
            // The four font values go to ass_fonte1 through ass_fonte4 in the order
            // AssFonteTitulo, AssFonteTimeStamp, AssFonteSubtitulo, AssFonteTexto. GetConfig reads
            // them back in that same order.
            dataParameters[28].Value = context.AssFonteTitulo;
            dataParameters[29].Value = context.AssFonteTimeStamp;
            dataParameters[30].Value = context.AssFonteSubtitulo;
            dataParameters[31].Value = context.AssFonteTexto;
            // Trimmed so surrounding blanks are not stored; for example " A " is written as "A".
            // GetConfig trims again when reading.
            dataParameters[32].Value = context.AssCustom.Trim();
            dataParameters[33].Value = context.AssCustomFields.Trim();

            try
            {
                // An exception raised while executing goes back to the caller unchanged, because
                // the catch below only rethrows it.
                SQLiteHelper.ExecuteNonQuery(SQLiteHelper.CONN_STRING, CommandType.Text, INSERT_CONFIG, dataParameters);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes every field of context over the row whose id is context.Id. Id is the last
        /// parameter here because it appears only in the WHERE clause. The index mapping is
        /// therefore shifted by one from Incluir: index 0 is usar_proxy and index 33 is id. As in
        /// Incluir, AssCustom and AssCustomFields must be non-null because they are trimmed.
        /// </summary>
        public void Alterar(ConfigInfo context)
        {
            SQLiteParameter[] dataParameters = new SQLiteParameter[] {
                                    new SQLiteParameter(PARM_USAR_PROXY, DbType.Boolean),
                                    new SQLiteParameter(PARM_PROXY_URL, DbType.String, 255),
                                    new SQLiteParameter(PARM_PROXY_PORTA, DbType.Int32),
                                    new SQLiteParameter(PARM_PROXY_AUTENTICACAO, DbType.Boolean),
                                    new SQLiteParameter(PARM_PROXY_AUT_INTEGRADA_WIN, DbType.Boolean),
                                    new SQLiteParameter(PARM_USUARIO, DbType.String, 50),
                                    new SQLiteParameter(PARM_SENHA, DbType.String, 30),
                                    new SQLiteParameter(PARM_USA_CTEMPO, DbType.Boolean),
                                    new SQLiteParameter(PARM_CTEMPO_SSL, DbType.Boolean),
                                    new SQLiteParameter(PARM_CTEMPO_URL, DbType.String, 255),
                                    new SQLiteParameter(PARM_CTEMPO_PORTA, DbType.Int32),
                                    new SQLiteParameter(PARM_CTEMPO_AUTENTICADO, DbType.Boolean),
                                    new SQLiteParameter(PARM_CTEMPO_USUARIO, DbType.String, 50),
                                    new SQLiteParameter(PARM_CTEMPO_SENHA, DbType.String, 30),
                                    new SQLiteParameter(PARM_ASS_VISIVEL, DbType.Boolean),
                                    new SQLiteParameter(PARM_ASS_PAGINA, DbType.Int32),
                                    new SQLiteParameter(PARM_ASS_MOTIVO, DbType.String, 255),
                                    new SQLiteParameter(PARM_ASS_LOCAL, DbType.String, 50),
                                    new SQLiteParameter(PARM_ASS_PERSONALIZADA, DbType.Boolean),
                                    new SQLiteParameter(PARM_ASS_POSX, DbType.Int32),
                                    new SQLiteParameter(PARM_ASS_POSY, DbType.Int32),
                                    new SQLiteParameter(PARM_ASS_LARGURA, DbType.Int32),
                                    new SQLiteParameter(PARM_ASS_ALTURA, DbType.Int32),
                                    new SQLiteParameter(PARM_CERTIFICAR_DOC, DbType.Boolean),
                                    new SQLiteParameter(PARM_SELECIONA_CERTIFICADO, DbType.Boolean),
                                    new SQLiteParameter(PARM_TIPO_CERTIFICADO, DbType.String, 3),
                                    new SQLiteParameter(PARM_NOME_CERTIFICADO, DbType.String, 255),
                                    new SQLiteParameter(PARM_ASS_FONTE1, DbType.Double),
                                    new SQLiteParameter(PARM_ASS_FONTE2, DbType.Double),
                                    new SQLiteParameter(PARM_ASS_FONTE3, DbType.Double),
                                    new SQLiteParameter(PARM_ASS_FONTE4, DbType.Double),
                                    new SQLiteParameter(PARM_ASS_CUSTOM, DbType.String, 1),
                                    new SQLiteParameter(PARM_ASS_CUSTOM_FIELDS, DbType.String),
                                    new SQLiteParameter(PARM_ID, DbType.Int32)
                    };

            dataParameters[0].Value = context.UsarProxy;
            dataParameters[1].Value = context.ProxyUrl;
            dataParameters[2].Value = context.ProxyPorta;
            dataParameters[3].Value = context.ProxyAutenticacao;
            dataParameters[4].Value = context.AutenticacaoIntegradaWindows;
            dataParameters[5].Value = context.ProxyUsuario;
            dataParameters[6].Value = context.ProxySenha;
            dataParameters[7].Value = context.UsaCarimboTempo;
            dataParameters[8].Value = context.CarimboTempoSsl;
            dataParameters[9].Value = context.CarimboTempoUrl;
            dataParameters[10].Value = context.CarimboTempoPorta;
            dataParameters[11].Value = context.CarimboTempoAutenticado;
            dataParameters[12].Value = context.CarimboTempoUsuario;
            dataParameters[13].Value = context.CarimboTempoSenha;
            dataParameters[14].Value = context.AssinaturaVisivel;
            dataParameters[15].Value = context.AssinaturaPagina;
            dataParameters[16].Value = context.AssinaturaMotivo;
            dataParameters[17].Value = context.AssinaturaLocal;
            dataParameters[18].Value = context.AssinaturaPersonalizada;
            dataParameters[19].Value = context.AssinaturaPosX;
            dataParameters[20].Value = context.AssinaturaPosY;
            dataParameters[21].Value = context.AssinaturaLargura;
            dataParameters[22].Value = context.AssinaturaAltura;
            dataParameters[23].Value = context.AssinaturaCertificada;
            dataParameters[24].Value = context.SelecionaCertificado;
            dataParameters[25].Value = context.TipoCertificado;
            dataParameters[26].Value = context.NomeCertificado;
            dataParameters[27].Value = context.AssFonteTitulo;
            dataParameters[28].Value = context.AssFonteTimeStamp;
            dataParameters[29].Value = context.AssFonteSubtitulo;
            dataParameters[30].Value = context.AssFonteTexto;
            dataParameters[31].Value = context.AssCustom.Trim();
            dataParameters[32].Value = context.AssCustomFields.Trim();
            // Id fills the WHERE placeholder. An Id with no existing row makes the update change
            // nothing, so Incluir must be used first to create the row.
            dataParameters[33].Value = context.Id;

            try
            {
                SQLiteHelper.ExecuteNonQuery(SQLiteHelper.CONN_STRING, CommandType.Text, UPDATE_CONFIG, dataParameters);
            }
            catch
            {
                throw;
            }
        }
        
        /// <summary>
        /// Deletes the config row for id. Whatever ExecuteNonQuery returns is discarded, so the
        /// caller cannot tell from this method whether a row existed.
        /// </summary>
        public void Excluir(int id)
        {
            SQLiteParameter[] dataParameters = new SQLiteParameter[] {
                                                                        new SQLiteParameter(PARM_ID, DbType.Int32)
                                                                     };
            dataParameters[0].Value = id;

            try
            {
                SQLiteHelper.ExecuteNonQuery(SQLiteHelper.CONN_STRING, CommandType.Text, DELETE_CONFIG, dataParameters);
            }
            catch
            {
                throw;
            }
        }
        
        /// <summary>
        /// Loads the row whose id column equals idusuario and returns it as a ConfigInfo, or null
        /// when no row matches, so callers must check for null. It is static, unlike the write
        /// methods, so it needs no Config instance.
        /// </summary>
        public static ConfigInfo GetConfig(int idusuario)
        {
            // Stays null unless the loop below reads at least one row.
            ConfigInfo context = null;
            SQLiteParameter[] dataParameters = new SQLiteParameter[] { new SQLiteParameter(PARM_ID, DbType.Int32) };
            dataParameters[0].Value = idusuario;

            try
            {
                // The using block disposes the reader even if a conversion inside the loop throws.
                using (SQLiteDataReader dataReader = SQLiteHelper.ExecuteReader(SQLiteHelper.CONN_STRING, CommandType.Text, SELECT_CONFIG, dataParameters))
                {
                    // A new ConfigInfo is created for each row read. If more than one row matched,
                    // each would replace the previous one, and only the last would be returned.
                    while (dataReader.Read())
                    {
                        context = new ConfigInfo();
                        // Columns are read by name, so their position in the SELECT list does not
                        // matter; they only have to be present.
                        context.Id = Conversor.ConverterParaInteiro(dataReader["id"]);
                        // Some flag columns reach ConverterParaBoolean as text through ToString
                        // and others as the raw reader value. In both cases Conversor decides how
                        // the stored value maps to true or false.
                        context.UsarProxy = Conversor.ConverterParaBoolean(dataReader["usar_proxy"].ToString());
                        context.ProxyUrl = Conversor.ConverterParaString(dataReader["proxy_url"]);
                        context.ProxyPorta = Conversor.ConverterParaInteiro(dataReader["proxy_porta"]);
                        context.ProxyAutenticacao = Conversor.ConverterParaBoolean(dataReader["proxy_autenticacao"].ToString());
                        context.AutenticacaoIntegradaWindows = Conversor.ConverterParaBoolean(dataReader["proxy_aut_integrada_win"].ToString());
                        context.ProxyUsuario = Conversor.ConverterParaString(dataReader["proxy_usuario"]);
                        context.ProxySenha = Conversor.ConverterParaString(dataReader["proxy_senha"]);
                        context.UsaCarimboTempo = Conversor.ConverterParaBoolean(dataReader["usa_ctempo"].ToString());
                        context.CarimboTempoSsl = Conversor.ConverterParaBoolean(dataReader["ctempo_ssl"].ToString());
                        context.CarimboTempoUrl = Conversor.ConverterParaString(dataReader["ctempo_url"]);
                        context.CarimboTempoPorta = Conversor.ConverterParaInteiro(dataReader["ctempo_porta"]);
                        context.CarimboTempoAutenticado = Conversor.ConverterParaBoolean(dataReader["ctempo_autenticado"]);
                        context.CarimboTempoUsuario = Conversor.ConverterParaString(dataReader["ctempo_usuario"]);
                        context.CarimboTempoSenha = Conversor.ConverterParaString(dataReader["ctempo_senha"]);
                        context.AssinaturaVisivel = Conversor.ConverterParaBoolean(dataReader["ass_visivel"]);
                        context.AssinaturaPagina = Conversor.ConverterParaInteiro(dataReader["ass_pagina"]);
                        context.AssinaturaMotivo = Conversor.ConverterParaString(dataReader["ass_motivo"]);
                        context.AssinaturaLocal = Conversor.ConverterParaString(dataReader["ass_local"]);
                        context.AssinaturaPersonalizada = Conversor.ConverterParaBoolean(dataReader["ass_personalizada"].ToString());
                        context.AssinaturaPosX = Conversor.ConverterParaInteiro(dataReader["ass_posx"]);
                        context.AssinaturaPosY = Conversor.ConverterParaInteiro(dataReader["ass_posy"]);
                        context.AssinaturaLargura = Conversor.ConverterParaInteiro(dataReader["ass_largura"]);
                        context.AssinaturaAltura = Conversor.ConverterParaInteiro(dataReader["ass_altura"]);
                        context.AssinaturaCertificada = Conversor.ConverterParaBoolean(dataReader["certificar_doc"].ToString());
                        context.SelecionaCertificado = Conversor.ConverterParaBoolean(dataReader["seleciona_certificado"]);
                        context.TipoCertificado = Conversor.ConverterParaString(dataReader["tipo_certificado"]);
                        context.NomeCertificado = Conversor.ConverterParaString(dataReader["nome_certificado"]);
                        // Font sizes bypass Conversor: a NULL column becomes 0, and any other
                        // value is turned into text and parsed with double.Parse. ToString and
                        // Parse both use the current culture, so the separator written is the one
                        // expected. For example, 10.5 becomes "10.5" or "10,5" and parses back to
                        // 10.5. Text that is not a number makes Parse throw FormatException, which
                        // leaves GetConfig through the catch.
                        context.AssFonteTitulo = dataReader["ass_fonte1"] == DBNull.Value ? 0 : double.Parse(dataReader["ass_fonte1"].ToString());
                        context.AssFonteTimeStamp = dataReader["ass_fonte2"] == DBNull.Value ? 0 : double.Parse(dataReader["ass_fonte2"].ToString());
                        context.AssFonteSubtitulo = dataReader["ass_fonte3"] == DBNull.Value ? 0 : double.Parse(dataReader["ass_fonte3"].ToString());
                        context.AssFonteTexto = dataReader["ass_fonte4"] == DBNull.Value ? 0 : double.Parse(dataReader["ass_fonte4"].ToString());
                        // Trim is applied on read as well as on write, so the result has no
                        // surrounding blanks even if the stored text has them.
                        context.AssCustom = Conversor.ConverterParaString(dataReader["ass_custom"]).Trim();
                        context.AssCustomFields = Conversor.ConverterParaString(dataReader["ass_custom_fields"]).Trim();

                    }
                    // Closes the reader before the using block disposes it; context already holds
                    // every value copied out of the row.
                    dataReader.Close();
                }

                return context;
            }
            catch (Exception ex)
            {
                // Passes any failure from the query, a column lookup or a conversion back to the
                // caller. GetConfig therefore either returns a result, which may be null, or
                // throws, and never swallows an error.
                throw ex;
            }
        } 
    }
}
