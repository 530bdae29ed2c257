/*
 * Builds an untyped DataSet whose four tables and columns are declared in code, each keyed on ID.
 * Each table is paired with an adapter that loads and saves it through OLE DB. Every adapter call
 * opens a fresh OleDbDataAdapter on SELECT * of its table, so Fill and Update act on whatever
 * DataTable is passed in.
 */
using System;
using System.Data;
using System.Data.OleDb;
namespace WhenWasThat
{
    public class wwtDataSet : DataSet
    {
        public DataTable mstK;
        public DataTable tblTr;
        public DataTable tblPswd;
        public DataTable tblCtg;
        public wwtDataSet()
        {
            mstK = AddTable("mstK", "ID", typeof(int), "name", typeof(string), "kana", typeof(string), "last", typeof(int), "bmemo", typeof(string), "lastdate", typeof(DateTime), "ctgID", typeof(int), "jun", typeof(int), "fcolor", typeof(int), "avday", typeof(int), "lmt", typeof(int));
            tblTr = AddTable("tblTr", "ID", typeof(int), "kID", typeof(int), "kno", typeof(int), "kdate", typeof(DateTime), "diff", typeof(int), "memo", typeof(string));
            tblPswd = AddTable("tblPswd", "ID", typeof(int), "pswd", typeof(string), "fw", typeof(int), "fh", typeof(int), "w0", typeof(int), "w1", typeof(int), "w2", typeof(int), "w3", typeof(int), "w4", typeof(int), "ftn", typeof(string), "ftsz", typeof(float), "ftst", typeof(int), "ttlflg", typeof(int), "wt", typeof(int), "areha", typeof(int), "almflg", typeof(int), "tukiflg", typeof(int));
            tblCtg = AddTable("tblCtg", "ID", typeof(int), "CtgName", typeof(string), "jun", typeof(int));
        }
        /// <summary>
        /// columns alternates a column name with its Type; an odd count makes columns[i + 1] run
        /// past the end and throw.
        /// </summary>
        private DataTable AddTable(string name, params object[] columns)
        {
            DataTable table = Tables.Add(name);
            for (int i = 0; i < columns.Length; i += 2)
            {
                table.Columns.Add((string)columns[i], (Type)columns[i + 1]);
            }
            // Each table declared here has an ID column, so Rows.Find by ID works on all four, and
            // Fill refreshes rows whose key is already present instead of adding duplicates.
            table.PrimaryKey = new DataColumn[] { table.Columns["ID"] };
            return table;
        }
    }
}
namespace WhenWasThat.wwtDataSetTableAdapters
{
    public class mstKTableAdapter : TableAdapter
    {
        public mstKTableAdapter() : base("mstK") { }
    }
    public class tblTrTableAdapter : TableAdapter
    {
        public tblTrTableAdapter() : base("tblTr") { }
    }
    public class tblPswdTableAdapter : TableAdapter
    {
        public tblPswdTableAdapter() : base("tblPswd") { }
    }
    public class tblCtgTableAdapter : TableAdapter
    {
        public tblCtgTableAdapter() : base("tblCtg") { }
    }
    public class TableAdapter
    {
        private string tableName;
        public bool ClearBeforeFill;
        public TableAdapter(string tableName)
        {
            this.tableName = tableName;
        }
        private OleDbDataAdapter Adapter()
        {
            OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT * FROM " + tableName, Mainlist.cnst1);
            // The builder attaches to the adapter and derives from the SELECT the INSERT, UPDATE
            // and DELETE commands that Update uses.
            new OleDbCommandBuilder(adapter);
            return adapter;
        }
        public int Fill(DataTable dataTable)
        {
            // ClearBeforeFill defaults to false, so unless it is set, Fill adds to or refreshes
            // the rows already in the table.
            if (ClearBeforeFill)
            {
                dataTable.Clear();
            }
            return Adapter().Fill(dataTable);
        }
        public int Update(DataTable dataTable)
        {
            return Adapter().Update(dataTable);
        }
    }
}
