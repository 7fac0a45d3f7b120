/*
 * Reads SQL Server metadata through SMO. A Server built from a connection string is passed into
 * helpers that list a database's table names, describe a table's columns and find its first
 * primary-key column, and one more helper reads app settings. The helpers keep no shared state
 * apart from the static SP string.
 */
using System.Collections.Generic;

using Microsoft.SqlServer.Management.Smo;
using System.Configuration;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;



namespace mySPGen
{
    public static class BaseServer
    {
        
        
        public static string SP
        {
            get { return _sp; }
            set { _sp = value; }
        }
        private static string _sp;


        //Nur der aktuell Server
        public static Server CurrentServer(string ConnectionString)
        {
            // Nothing here opens or disposes the SqlConnection; it is only wrapped for SMO and
            // handed to the returned Server.
            SqlConnection con = new SqlConnection(ConnectionString);
            ServerConnection sCon = new ServerConnection(con);
            return new Server(sCon);
        }

        public static string GetAppSettingValue(string Key)
        {
            string Result = string.Empty;
            if (!string.IsNullOrEmpty(Key))
            {
                // A missing key gives string.Empty instead of null, as does a null or empty Key,
                // so callers never receive null.
                Result = ConfigurationManager.AppSettings[Key] ?? string.Empty;
            }
            return Result;
        }


        public static List<string> GetTablesFromDatabase(string DatabaseName, Server CurrentServer)
        {
            List<string> output = new List<string>();

            TableCollection oTables = CurrentServer.Databases[DatabaseName].Tables;
            for (var i = 0; i <= (oTables.Count - 1); i++)
            {
                output.Add(oTables[i].Name);

            }

            return output;
        }
        
        
        public static List<Fields> GetFieldsFromTable(string DatabaseName, string TableName, Server CurrentServer)
        {
            List<Fields> output = new List<Fields>();

            ColumnCollection oColl = CurrentServer.Databases[DatabaseName].Tables[TableName].Columns;
            for (var i = 0; i <= (oColl.Count - 1); i++)
            {
                Fields field = new Fields();
                field.Name = oColl[i].Name;
                field.DataType = (oColl[i].DataType).ToString();
                // The length is kept as text, so a column with a maximum length of 50 gives "50".
                field.MaximumLength = oColl[i].DataType.MaximumLength.ToString();

                output.Add(field);

            }

            return output;
        }

        /// <summary>
        /// Returns at most two items: the name, then the type text, of the first column in column
        /// order whose InPrimaryKey is set. The break skips any later columns of a composite key,
        /// and a table without a key gives an empty list.
        /// </summary>
        public static List<string> GetPrimaryKey (string DatabaseName, string TableName, Server CurrentServer)
        {
            List<string> output = new List<string>();
            
            ColumnCollection oColl = CurrentServer.Databases[DatabaseName].Tables[TableName].Columns;
            for (var i = 0; i <=  (oColl.Count - 1); i++)
            {

                if (oColl[i].InPrimaryKey)
                {
                    output.Add(oColl[i].Name);
                    output.Add((oColl[i].DataType).ToString());
                    break;
                }

            }
            return output;
        }

    }

    /// <summary>
    /// One entry per column, filled by GetFieldsFromTable, with DataType holding the SMO DataType's
    /// string form.
    /// </summary>
    public class Fields
    {
        public string Name{get ; set;}
        public string DataType{ get; set;}
        public string MaximumLength { get; set; } 
    }

    
    
}
