// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0) behind System.Data.OleDb, which
// Mono does not implement. Compiled in where the OS is not Windows; it keeps the database in the
// SQLite file that Data Source names and hands the work to Mono.Data.Sqlite. Only the members
// that Mainlist and the table adapters call; the database password is ignored (the file has none).
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection sqlite;
        public string ConnectionString
        {
            set { sqlite = new SqliteConnection(SqliteString(value)); }
        }
        public void Open()
        {
            sqlite.Open();
        }
        public void Close()
        {
            sqlite.Close();
        }
        internal static string SqliteString(string oleDbString)
        {
            foreach (string part in oleDbString.Split(';'))
            {
                string[] pair = part.Split(new char[] { '=' }, 2);
                if (pair[0].Trim() != "Data Source")
                {
                    continue;
                }
                string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                // Jet does not create a missing database: opening it fails.
                return "Data Source=" + pair[1].Replace("|DataDirectory|", dir).Replace('\\', Path.DirectorySeparatorChar) + ";FailIfMissing=True";
            }
            throw new ArgumentException("Data Source is missing.");
        }
    }
    public class OleDbCommand
    {
        string commandText;
        OleDbConnection connection;
        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            this.commandText = cmdText;
            this.connection = connection;
        }
        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand cmd = new SqliteCommand(commandText, connection.sqlite);
            return new OleDbDataReader(cmd.ExecuteReader());
        }
        public int ExecuteNonQuery()
        {
            // Jet adds several columns in one ALTER TABLE; SQLite takes one a statement.
            string text = commandText;
            if (commandText.StartsWith("ALTER TABLE", StringComparison.OrdinalIgnoreCase))
            {
                string[] words = commandText.Split(new char[] { ' ' }, 6);
                text = "";
                foreach (string column in words[5].Split(','))
                {
                    text += string.Join(" ", words, 0, 5) + " " + column + ";";
                }
            }
            return new SqliteCommand(text, connection.sqlite).ExecuteNonQuery();
        }
    }
    public class OleDbDataReader
    {
        SqliteDataReader reader;
        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }
        public int FieldCount
        {
            get { return reader.FieldCount; }
        }
    }
    public class OleDbDataAdapter
    {
        internal SqliteDataAdapter sqlite;
        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            sqlite = new SqliteDataAdapter(selectCommandText, OleDbConnection.SqliteString(selectConnectionString));
        }
        public int Fill(DataTable dataTable)
        {
            return sqlite.Fill(dataTable);
        }
        public int Update(DataTable dataTable)
        {
            return sqlite.Update(dataTable);
        }
    }
    public class OleDbCommandBuilder
    {
        SqliteCommandBuilder sqlite;
        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            sqlite = new SqliteCommandBuilder(adapter.sqlite);
        }
    }
}
