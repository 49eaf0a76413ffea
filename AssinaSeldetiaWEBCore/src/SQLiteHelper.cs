using System;
using System.Data;
using System.Collections;
using System.Data.SQLite;
using AssinaSeldetiaWEBCore;

namespace AssinaSeldetiaWEBCore
{
    /// <summary>
    /// SQLiteHelper is a helper class to provide base SQLite functionality.
    /// </summary>
    public class SQLiteHelper
    {
        #region Database Connection String

        /// <summary>
        /// The database file sits in the application folder and is opened as SQLite version 3.
        /// </summary>
        public static readonly string CONN_STRING = "Data Source=" + Configuracoes.PegaCaminhoApp() + "SLAssinaWEB.sqlite;Version=3;";

        #endregion Database Connection String

        // Hashtable to store cached parameters
        private static Hashtable parmCache = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// Execute a SQLiteCommand that returns the number of rows affected.
        /// </summary>
        /// <param name="connString">a valid connection string for a DB connection</param>
        /// <param name="cmdType">the CommandType (text, etc.)</param>
        /// <param name="cmdText">the SQL command</param>
        /// <param name="cmdParms">an array of SQLiteParamters used to execute the command</param>
        /// <returns>an int representing the number of rows affected by the command</returns>
        public static int ExecuteNonQuery(string connString, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // The command is not disposed. The using block closes the connection even when
            // ExecuteNonQuery throws.
            SQLiteCommand cmd = new SQLiteCommand();

            using (SQLiteConnection conn = new SQLiteConnection(connString))
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
                int val = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                conn.Close();

                return val;
            }
        }

        /// <summary>
        /// Execute a SQLiteCommand that returns the number of rows affected.
        /// </summary>
        /// <param name="connString">a valid connection string for a DB connection</param>
        /// <param name="cmdType">the CommandType (text, etc.)</param>
        /// <param name="cmdText">the SQL command</param>
        /// <param name="cmdParms">an array of SQLiteParamters used to execute the command</param>
        /// <returns>an int representing the number of rows affected by the command</returns>
        public static int ExecuteNonQueryOutPut(string connString, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            SQLiteCommand cmd = new SQLiteCommand();

            using (SQLiteConnection conn = new SQLiteConnection(connString))
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
                int val = cmd.ExecuteNonQuery();
                // Unlike ExecuteNonQuery, the parameters are left attached to the command. This
                // keeps output values readable, although the caller has no access to the command.
                conn.Close();

                return val;
            }
        }

        /// <summary>
        /// Covernte Reader to DataSet
        /// </summary>
        public static DataSet converteDataReaderToDataSet(SQLiteDataReader reader)
        {
            // Builds one table from the reader's schema and then copies every row. The reader is
            // closed at the end, so its connection is released only if the reader was opened to
            // close it.
            DataSet dataSet = new DataSet();
            DataTable schemaTable = reader.GetSchemaTable();
            DataTable dataTable = new DataTable();
            for (int i = 0; i < schemaTable.Rows.Count; i++)
            {
                DataRow dataRow = schemaTable.Rows[i];
                DataColumn column = new DataColumn((string)dataRow["ColumnName"], (Type)dataRow["DataType"]);
                dataTable.Columns.Add(column);
            }

            dataSet.Tables.Add(dataTable);
            while (reader.Read())
            {
                // Aqui vai a lógica para preencher as colunas
                DataRow dataRow = dataTable.NewRow();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Values are copied by position, which relies on the schema rows and the data
                    // columns being in the same order.
                    dataRow[i] = reader.GetValue(i);
                }

                dataTable.Rows.Add(dataRow);
            }

            // Fecha o reader
            reader.Close();

            return dataSet;
        }

        /// <summary>
        /// Execute a SQLiteCommand (that returns no resultset) against an existing connection
        /// using the provided parameters. The connection is closed afterwards.
        /// </summary>
        /// <param name="conn">an existing SQLiteConnection</param>
        /// <param name="cmdType">the CommandType (text, etc.)</param>
        /// <param name="cmdText">the SQL command</param>
        /// <param name="cmdParms">an array of SQLiteParamters used to execute the command</param>
        /// <returns>an int representing the number of rows affected by the command</returns>
        public static int ExecuteNonQuery(SQLiteConnection conn, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // The caller's connection is closed after execution, even if it was already open
            // before this call.
            SQLiteCommand cmd = new SQLiteCommand();

            PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
            int val = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            conn.Close();

            return val;
        }

        /// <summary>
        /// Execute a SQLiteCommand (that returns no resultset) using an existing SQLite Transaction 
        /// using the provided parameters.
        /// </summary>
        /// <param name="trans">an existing SQLiteTransaction</param>
        /// <param name="cmdType">the CommandType (text, etc.)</param>
        /// <param name="cmdText">the SQL command</param>
        /// <param name="cmdParms">an array of SQLiteParamters used to execute the command</param>
        /// <returns>an int representing the number of rows affected by the command</returns>
        public static int ExecuteNonQuery(SQLiteTransaction trans, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            SQLiteCommand cmd = new SQLiteCommand();

            // The transaction's connection is left open, so the caller still owns the commit or
            // rollback.
            SQLiteConnection conn = trans.Connection;
            PrepareCommand(cmd, conn, trans, cmdType, cmdText, cmdParms);
            int val = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();

            return val;
        }

        /// <summary>
        /// Execute a SQLiteCommand that returns an SQLiteDataReader.
        /// </summary>
        /// <param name="connString">a valid connection string for a SQLiteConnection</param>
        /// <param name="cmdType">the CommandType (text, etc.)</param>
        /// <param name="cmdText">the SQL command</param>
        /// <param name="cmdParms">an array of SQLiteParamters used to execute the command</param>
        /// <returns>A SQLiteDataReader containing the results of the command</returns>
        public static SQLiteDataReader ExecuteReader(string connString, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // On success the connection stays open inside the returned reader, which closes it
            // when the caller closes the reader. The connection is closed here when preparation or
            // execution fails.
            SQLiteCommand cmd = new SQLiteCommand();
            SQLiteConnection conn = new SQLiteConnection(connString);

            try
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
                SQLiteDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
               
                return rdr;
            }
            catch
            {
                conn.Close();
                throw;
            }
        }


        /// <summary>
        /// Execute a SQLiteCommand that returns an SQLiteDataReader.
        /// </summary>
        /// <param name="connString">a valid connection string for a SQLiteConnection</param>
        /// <param name="cmdType">the CommandType (text, etc.)</param>
        /// <param name="cmdText">the SQL command</param>
        /// <param name="cmdParms">an array of SQLiteParamters used to execute the command</param>
        /// <returns>A SQLiteDataReader containing the results of the command</returns>
        public static SQLiteDataReader ExecuteReaderOutPut(string connString, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // This variant keeps the parameters on the command, so their output values stay bound
            // while the reader is read.
            SQLiteCommand cmd = new SQLiteCommand();
            SQLiteConnection conn = new SQLiteConnection(connString);

            try
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
                SQLiteDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                
                return rdr;
            }
            catch
            {
                conn.Close();
                throw;
            }        
        }
        
        /// <summary>
        /// Execute a SQLiteCommand that returns an SQLiteDataReader using an existing SQLite Transaction.
        /// </summary>
        /// <param name="trans">an existing SQLiteTransaction</param>
        /// <param name="cmdType">the CommandType (text, etc.)</param>
        /// <param name="cmdText">the SQL command</param>
        /// <param name="cmdParms">an array of SQLiteParamters used to execute the command</param>
        /// <returns>A SQLiteDataReader containing the results of the command</returns>
        public static SQLiteDataReader ExecuteReader(SQLiteTransaction trans, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            SQLiteCommand cmd = new SQLiteCommand();

            try
            {
                PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, cmdParms);
                SQLiteDataReader rdr = cmd.ExecuteReader();
                cmd.Parameters.Clear();

                return rdr;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Execute a SQLiteCommand that returns the first column of the first record against the database specified in the connection string 
        /// using the provided parameters.
        /// </summary>
        /// <param name="connString">a valid connection string for a SQLiteConnection</param>
        /// <param name="cmdType">the CommandType (text, etc.)</param>
        /// <param name="cmdText">the SQL command</param>
        /// <param name="cmdParms">an array of SQLiteParamters used to execute the command</param>
        /// <returns>An object that should be converted to the expected type using Convert.To{Type}</returns>
        public static object ExecuteScalar(string connString, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            SQLiteCommand cmd = new SQLiteCommand();

            using (SQLiteConnection conn = new SQLiteConnection(connString))
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                conn.Close();

                return val;
            }
        }

        /// <summary>
        /// Execute a SQLiteCommand that returns the first column of the first record using an existing SQLite Transaction 
        /// using the provided parameters.
        /// </summary>
        /// <param name="trans">an existing SQLiteTransaction</param>
        /// <param name="cmdType">the CommandType (text, etc.)</param>
        /// <param name="cmdText">the SQL command</param>
        /// <param name="cmdParms">an array of SQLiteParamters used to execute the command</param>
        /// <returns>An object that should be converted to the expected type using Convert.To{Type}</returns>
        public static object ExecuteScalar(SQLiteTransaction trans, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            SQLiteCommand cmd = new SQLiteCommand();

            PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, cmdParms);
            object val = cmd.ExecuteScalar();
            cmd.Parameters.Clear();

            return val;
        }

        /// <summary>
        /// Execute a SQLiteCommand that returns the first column of the first record against an existing database connection 
        /// using the provided parameters.
        /// </summary>
        /// <param name="conn">an existing SQLiteConnection object</param>
        /// <param name="cmdType">the CommandType (text, etc.)</param>
        /// <param name="cmdText">the SQL command</param>
        /// <param name="cmdParms">an array of SQLiteParamters used to execute the command</param>
        /// <returns>An object that should be converted to the expected type using Convert.To{Type}</returns>
        public static object ExecuteScalar(SQLiteConnection conn, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // The caller's connection is opened when needed but never closed here.
            SQLiteCommand cmd = new SQLiteCommand();
            PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
            object val = cmd.ExecuteScalar();
            cmd.Parameters.Clear();

            return val;
        }

        /// <summary>
        /// Executes a command and returns the results as a DataSet. Runs the command as a data reader,
        /// then transforms this reader into a DataSet.
        /// </summary>
        /// <param name="connString">a valid connection string for a database connection</param> 
        /// <param name="cmdType">the CommandType (text, etc.)</param>
        /// <param name="cmdText">the SQL command</param>
        /// <param name="cmdParms">an array of SQLiteParamters used to execute the command</param>
        /// <returns>a DataSet with the results of the command</returns>
        public static DataSet ExecuteDataSet(string connString, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // On success the connection is closed with the reader, which is opened with the
            // close-connection behavior.
            SQLiteCommand cmd = new SQLiteCommand();
            SQLiteConnection conn = new SQLiteConnection(connString);

            try
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
                SQLiteDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();

                return converteDataReaderToDataSet(rdr);
            }
            catch
            {
                conn.Close();
                throw;
            }
        }

        /// <summary>
        /// add parameter array to the cache
        /// </summary>
        /// <param name="cacheKey">Key to the parameter cache</param>
        /// <param name="cmdParms">an array of SQLiteParamters to be cached</param>
        public static void CacheParameters(string cacheKey, params SQLiteParameter[] cmdParms)
        {
            // Storing the same key again replaces the cached array.
            parmCache[cacheKey] = cmdParms;
        }

        /// <summary>
        /// Retrieve cached parameters
        /// </summary>
        /// <param name="cacheKey">key used to lookup parameters</param>
        /// <returns>Cached SQLiteParamters array</returns>
        public static SQLiteParameter[] GetCachedParameters(string cacheKey)
        {
            var cachedParms = (SQLiteParameter[])parmCache[cacheKey];

            if (cachedParms == null)
                return null;

            // Each parameter is cloned so that callers can set values without changing the cached
            // templates. A key that is not cached returns null.
            var clonedParms = new SQLiteParameter[cachedParms.Length];

            for (int i = 0, j = cachedParms.Length; i < j; i++)
                clonedParms[i] = (SQLiteParameter)((ICloneable)cachedParms[i]).Clone();

            return clonedParms;
        }

        /// <summary>
        /// Prepare a command for execution
        /// </summary>
        /// <param name="cmd">SQLiteCommand object</param>
        /// <param name="conn">SQLiteConnection object</param>
        /// <param name="trans">SQLiteTransaction object</param>
        /// <param name="cmdType">Command type (text, etc.)</param>
        /// <param name="cmdText">Command text, e.g. Select * from Products</param>
        /// <param name="cmdParms">SQLiteParameters to use in the command</param>
        private static void PrepareCommand(SQLiteCommand cmd, SQLiteConnection conn, SQLiteTransaction trans, CommandType cmdType, string cmdText, SQLiteParameter[] cmdParms)
        {
            // A connection that is already open is reused as it is.
            if (conn.State != ConnectionState.Open)
                conn.Open();

            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            if (trans != null)
                cmd.Transaction = trans;

            cmd.CommandType = cmdType;

            if (cmdParms != null)
            {
                foreach (SQLiteParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
        }
    }
}
