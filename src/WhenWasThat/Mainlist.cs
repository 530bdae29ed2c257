/*
 * Runs the main window of a Windows Forms app that tracks when recurring events last happened,
 * backed by an Access (Jet) database. On load it takes a named mutex so only one instance runs,
 * builds the connection string, adds any missing columns to older databases and fills those new
 * columns, then loads the typed dataset and shows the list, behind a password prompt if one is
 * set. Dsplist is the central refresh: it joins each mstK row with its category and its latest
 * tblTr record into the in-memory Tio table, sorts that through dVList, and rebuilds the
 * owner-drawn ListView. The drawing, click and drag handlers look rows up by ListView index in
 * dVList, so the view and the list must stay in step. Edits stay in the dataset until
 * SaveItem_Click writes them back, which the close handler and the password dialog call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Threading;
using System.Text;
using System.Diagnostics;
namespace WhenWasThat
{
    /// <summary>
    /// Main list form; its fields hold the display settings that are loaded from and saved back to
    /// the first tblPswd row.
    /// </summary>
    public class Mainlist : Form
    {
        /// <summary>
        /// View over mstK, rebuilt with the current category and search filter on every Dsplist
        /// call.
        /// </summary>
        private DataView dViewK;
        /// <summary>
        /// Width of the category column while it is shown; restored from tblPswd "wt" and saved
        /// back on close.
        /// </summary>
        int ttlwt = 50;
        /// <summary>
        /// schstrg keeps the raw search text to prefill the dialog; schcnd is the escaped RowFilter
        /// fragment built from it. Both are empty when no search is active.
        /// </summary>
        string schstrg = "", schcnd = "";
        int tukiflg;//0:年と日;1:年と月と日
        /// <summary>
        /// Set to 1 after a failed license entry; the license dialog then stays disabled until the
        /// app restarts.
        /// </summary>
        int trycnt;
        int almflg; //0:なし;1:前回経過日数と比較;2:平均経過日数と比較;3:設定日数と比較
        int ttlflg; //0:なし;1:あり
        int ListSort;//0:ctgasc,jun asc;1:date asc
        /// <summary>
        /// Saved window width and height, read from tblPswd at load.
        /// </summary>
        int fw, fh;
        /// <summary>
        /// Named mutex held for the life of the process so a second launch can detect the first.
        /// </summary>
        Mutex objMutex;
        /// <summary>
        /// Set to 1 when this instance finds another already running; the close handler then skips
        /// saving settings.
        /// </summary>
        int ErrorEnd;
        /// <summary>
        /// A nonzero value makes the close handler skip saving settings and data.
        /// </summary>
        int erFlg;
        /// <summary>
        /// Full connection string including the password, static and internal so it is reachable by
        /// type name within the assembly.
        /// </summary>
        internal static string cnst1;
        /// <summary>
        /// Connection string prefix ending in "Database Password=", set by tukuru.
        /// </summary>
        string strcn1;
        /// <summary>
        /// Typed dataset holding mstK, tblTr, tblPswd and tblCtg; every edit on this form goes here
        /// first.
        /// </summary>
        internal wwtDataSet wwtDataSet;
        DataSet adDataSet;
        /// <summary>
        /// Display table "Tio": one row per shown mstK item, with its category order and name
        /// denormalised so that it can be sorted.
        /// </summary>
        DataTable dTblTio;
        /// <summary>
        /// Categories sorted by jun ASC; combo index k (k ≥ 1) maps to dVctg[k - 1] because index 0
        /// is the "all" entry.
        /// </summary>
        DataView dVctg;
        /// <summary>
        /// Sorted view of Tio; its row order matches ListView item order, so item indexes from the
        /// list are used directly as indexes into this view.
        /// </summary>
        DataView dVList;
        /// <summary>
        /// Gates the two comparison alarm modes in their menu handlers; the load handler sets it to
        /// true.
        /// </summary>
        bool areha;
        public Mainlist()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Builds the Jet 4.0 connection prefix; |DataDirectory| is replaced by the application's
        /// data directory, and the password is appended later by the load handler.
        /// </summary>
        private void tukuru()
        {
            strcn1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\wwt.mdb;" + "Jet OLEDB:Database Password=";
        }
        /// <summary>
        /// Rebuilds the category combo: an "all" item first, then category names in jun order,
        /// matching dVctg so that index offsets line up.
        /// </summary>
        private void makeCombo()
        {
            // Clearing the items also clears the selection, so callers must set SelectedIndex
            // again afterwards.
            comboBoxCtg.Items.Clear();
            comboBoxCtg.Items.Add("すべて");
            dVctg = new DataView(this.wwtDataSet.tblCtg, "", "jun ASC", DataViewRowState.CurrentRows);
            for (int i = 0; i < dVctg.Count; i++)
            {
                comboBoxCtg.Items.Add(dVctg[i]["ctgName"].ToString());
            }
        }
        /// <summary>
        /// Writes every pending dataset change to the database, table by table, through the table
        /// adapters.
        /// </summary>
        private void SaveItem_Click(object sender, EventArgs e)
        {
            // Validate commits the value of the control being edited, and EndEdit commits the
            // pending row edit in each binding source; without these, Update would not see the
            // latest edits.
            this.Validate();
            this.mstKBindingSource.EndEdit();
            // Update sends the added, modified and deleted rows of the table as INSERT, UPDATE and
            // DELETE statements, including rows deleted by the master-delete handler.
            this.mstKTableAdapter.Update(this.wwtDataSet.mstK);

            this.tblTrBindingSource.EndEdit();
            this.tblTrTableAdapter.Update(this.wwtDataSet.tblTr);

            this.tblPswdBindingSource.EndEdit();
            this.tblPswdTableAdapter.Update(this.wwtDataSet.tblPswd);

            this.tblCtgBindingSource.EndEdit();
            this.tblCtgTableAdapter.Update(this.wwtDataSet.tblCtg);
        }
        /// <summary>
        /// Startup sequence: single-instance check, connection setup, schema upgrade, loading the
        /// tables, data migration, settings, an optional password gate, then restoring the window
        /// layout.
        /// </summary>
        private void Mainlist_Load(object sender, EventArgs e)
        {
            ErrorEnd = 0;
            // Named system mutex; a second process that opens the same name cannot acquire it
            // while this process holds it.
            this.objMutex = new Mutex(false, "when"); //アプリケーションの多重起動を防ぐ為のMutex

            // WaitOne(0) tests the mutex without blocking; failure means another instance owns it,
            // so this one closes and marks ErrorEnd so that closing skips the save.
            if (!objMutex.WaitOne(0, false))
            {   //Mutexを取得する
                ErrorEnd = 1;
                MessageBox.Show("すでにアプリケーションが起動しています。");
                this.Close();
                return;
            }
            tukuru();
            OleDbConnection conn = new OleDbConnection();
            try
            {
                // Builds a private RSA key from embedded byte arrays to recover the database
                // password.
                RSAParameters RSAKeyInfo = new RSAParameters();
                //暗号化された値
                byte[] arr0 = { 0x00 /* ENCRYPTED_PASSWORD_PLACEHOLDER */ };

                RSAKeyInfo.D = new byte[] { 0x00 /* RSA_D_PLACEHOLDER */ };
                RSAKeyInfo.DP = new byte[] { 0x00 /* RSA_DP_PLACEHOLDER */ };
                RSAKeyInfo.DQ = new byte[] { 0x00 /* RSA_DQ_PLACEHOLDER */ };
                RSAKeyInfo.Exponent = new byte[] { 1, 0, 1 };
                RSAKeyInfo.InverseQ = new byte[] { 0x00 /* RSA_INVERSEQ_PLACEHOLDER */ };
                RSAKeyInfo.Modulus = new byte[] { 0x00 /* RSA_MODULUS_PLACEHOLDER */ };
                RSAKeyInfo.P = new byte[] { 0x00 /* RSA_P_PLACEHOLDER */ };
                RSAKeyInfo.Q = new byte[] { 0x00 /* RSA_Q_PLACEHOLDER */ };

                //鍵(秘密鍵 + 公開鍵)を取得する
                RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
                // Decrypt with false uses PKCS#1 v1.5 padding rather than OAEP, so the encrypted
                // bytes must have been produced with the same padding and key.
                rsa.ImportParameters(RSAKeyInfo);

                //暗号化された値を復号化
                byte[] decodepaswd = rsa.Decrypt(arr0, false);

                // The decrypted bytes are read as ASCII and appended to the prefix; the Open/Close
                // pair below only checks that the password is accepted.
                string pswdstr = Encoding.ASCII.GetString(decodepaswd);

                cnst1 = strcn1 + pswdstr;
                conn.ConnectionString = cnst1;
                conn.Open();
                conn.Close();
            }
            catch
            {
                // Any failure in key import, decryption or the test open falls back to a fixed
                // password suffix; this branch opens nothing, so a bad fallback first fails at the
                // Open below.
                cnst1 = strcn1 + "DB_PASSWORD_PLACEHOLDER";
                conn.ConnectionString = cnst1;
            }

            //テーブル構成の更新
            conn.Open();
            // Schema upgrade ladder: each step reads the current column count of mstK or tblPswd
            // and adds what is missing, so a database at any earlier stage is brought forward in
            // order. mstK goes 5 → 6 → 8 → 9 → 10 → 11 columns, and tblPswd goes 2 → 12 → 14 → 16
            // → 17.
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM mstK", conn);
            OleDbDataReader reader = cmd.ExecuteReader();
            int mstKCols1 = reader.FieldCount;
            conn.Close();
            // Exactly 5 columns marks the oldest mstK layout; the same test later triggers filling
            // lastdate from tblTr.
            if (mstKCols1 == 5)
            {
                conn.Open();
                cmd = new OleDbCommand("ALTER TABLE mstK ADD COLUMN lastdate DATE", conn);
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            conn.Open();
            cmd = new OleDbCommand("select * from tblPswd", conn);
            reader = cmd.ExecuteReader();
            int pswdCols1 = reader.FieldCount;
            conn.Close();
            // Adds the window size, five column widths and font name, size and style columns in
            // one ALTER statement, taking tblPswd to 12 columns.
            if (pswdCols1 <= 2)
            {
                conn.Open();
                cmd = new OleDbCommand("ALTER TABLE tblPswd ADD COLUMN fw long,fh long,w0 long,w1 long,w2 long,w3 long,w4 long,ftn text(100),ftsz single,ftst long", conn);
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            conn.Open();
            cmd = new OleDbCommand("select * from mstK", conn);
            reader = cmd.ExecuteReader();
            int mstKCols2 = reader.FieldCount;
            conn.Close();
            // Below 8 columns means categories are missing: the tblCtg table is created and mstK
            // gains ctgID and jun together.
            if (mstKCols2 < 8)
            {
                conn.Open();
                cmd = new OleDbCommand("CREATE TABLE tblCtg(ID LONG,CtgName TEXT(50),jun LONG,CONSTRAINT [Index1] PRIMARY KEY ([ID]))", conn);
                cmd.ExecuteNonQuery();
                conn.Close();
                conn.Open();
                cmd = new OleDbCommand("ALTER TABLE mstK ADD COLUMN ctgID LONG,jun long", conn);
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            conn.Open();
            cmd = new OleDbCommand("select * from mstK", conn);
            reader = cmd.ExecuteReader();
            int mstKCols3 = reader.FieldCount;
            conn.Close();
            if (mstKCols3 < 9)
            {
                conn.Open();
                cmd = new OleDbCommand("ALTER TABLE mstK ADD COLUMN fcolor LONG", conn);
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            conn.Open();
            cmd = new OleDbCommand("select * from tblPswd", conn);
            reader = cmd.ExecuteReader();
            int pswdCols2 = reader.FieldCount;
            conn.Close();
            // Adds the title-column flag and its width, taking tblPswd from 12 to 14 columns.
            if (pswdCols2 < 13)
            {
                conn.Open();
                cmd = new OleDbCommand("ALTER TABLE tblPswd ADD COLUMN ttlflg long,wt long", conn);
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            conn.Open();
            cmd = new OleDbCommand("select * from mstK", conn);
            reader = cmd.ExecuteReader();
            int mstKCols4 = reader.FieldCount;
            conn.Close();
            if (mstKCols4 < 10)
            {
                conn.Open();
                cmd = new OleDbCommand("ALTER TABLE mstK ADD COLUMN avday long", conn);
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            conn.Open();
            cmd = new OleDbCommand("select * from tblPswd", conn);
            reader = cmd.ExecuteReader();
            int pswdCols3 = reader.FieldCount;
            conn.Close();
            // Adds the license flag and the alarm mode, taking tblPswd from 14 to 16 columns.
            if (pswdCols3 < 15)
            {
                conn.Open();
                cmd = new OleDbCommand("ALTER TABLE tblPswd ADD COLUMN areha long,almflg long", conn);
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            conn.Open();
            cmd = new OleDbCommand("select * from tblPswd", conn);
            reader = cmd.ExecuteReader();
            int pswdCols4 = reader.FieldCount;
            conn.Close();
            // Adds the month-display flag as the 17th tblPswd column.
            if (pswdCols4 < 17)
            {
                conn.Open();
                cmd = new OleDbCommand("ALTER TABLE tblPswd ADD COLUMN tukiflg long", conn);
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            conn.Open();
            cmd = new OleDbCommand("select * from mstK", conn);
            reader = cmd.ExecuteReader();
            int mstKCols5 = reader.FieldCount;
            conn.Close();
            // Adds lmt, the per-item day limit used by alarm mode 3, as the 11th mstK column.
            if (mstKCols5 < 11)
            {
                conn.Open();
                cmd = new OleDbCommand("ALTER TABLE mstK ADD COLUMN lmt long", conn);
                cmd.ExecuteNonQuery();
                conn.Close();
            }

            // Fill runs only after the schema changes, so the typed tables receive every column
            // the later migration and display code reads.
            this.tblPswdTableAdapter.Fill(this.wwtDataSet.tblPswd);
            this.tblTrTableAdapter.Fill(this.wwtDataSet.tblTr);
            this.mstKTableAdapter.Fill(this.wwtDataSet.mstK);
            this.tblCtgTableAdapter.Fill(this.wwtDataSet.tblCtg);

            //データの移行
            if (mstKCols1 == 5)
            {
                // For the oldest layout, copies each item's kdate from the tblTr row whose ID is
                // in the item's "last" column into the new lastdate column.
                for (int i = 0; i < this.wwtDataSet.mstK.Rows.Count; i++)
                {
                    DataRow kRow = this.wwtDataSet.mstK.Rows[i];
                    int lastId = Convert.ToInt32(kRow["last"]);
                    DataRow trRow = this.wwtDataSet.tblTr.Rows.Find(lastId);
                    kRow.BeginEdit();
                    kRow["lastdate"] = Convert.ToDateTime(trRow["kdate"]);
                    kRow.EndEdit();
                }
            }
            // A null ctgID in the first row means categories were just added: every item goes to
            // category 0 and gets jun 0, 1, 2… in kana order.
            if (this.wwtDataSet.mstK.Rows.Count > 0 && this.wwtDataSet.mstK.Rows[0]["ctgID"] == DBNull.Value)
            {
                DataView kanaView = new DataView(this.wwtDataSet.mstK, "", "kana ASC", DataViewRowState.CurrentRows);
                for (int i = 0; i < kanaView.Count; i++)
                {
                    DataRowView rv = kanaView[i];
                    rv.BeginEdit();
                    rv["ctgID"] = 0;
                    rv["jun"] = i;
                    rv.EndEdit();
                }
            }
            // Guarantees category ID 0 exists so that items assigned above, and the tblCtg lookup
            // in Dsplist, find a row.
            if (this.wwtDataSet.tblCtg.Rows.Count == 0)
            {
                DataRow ctgRow = this.wwtDataSet.tblCtg.NewRow();
                ctgRow["ID"] = 0;
                ctgRow["ctgName"] = "その他";
                ctgRow["jun"] = 0;
                this.wwtDataSet.tblCtg.Rows.Add(ctgRow);
            }
            // A null fcolor in the first row means the column is new; every item gets black as its
            // text colour (stored as an ARGB integer).
            if (this.wwtDataSet.mstK.Rows.Count > 0 && this.wwtDataSet.mstK.Rows[0]["fcolor"] == DBNull.Value)
            {
                DataView colorView = new DataView(this.wwtDataSet.mstK, "", "kana ASC", DataViewRowState.CurrentRows);
                for (int i = 0; i < colorView.Count; i++)
                {
                    DataRowView rv = colorView[i];
                    rv.BeginEdit();
                    rv["fcolor"] = Color.Black.ToArgb();
                    rv.EndEdit();
                }
            }
            // Fills defaults for a new ttlflg/wt pair: the title column is hidden and its width is
            // 50.
            if (this.wwtDataSet.tblPswd.Rows.Count > 0 && this.wwtDataSet.tblPswd.Rows[0]["ttlflg"] == DBNull.Value)
            {
                DataView pswdView = new DataView(this.wwtDataSet.tblPswd, "", "ID ASC", DataViewRowState.CurrentRows);
                for (int i = 0; i < pswdView.Count; i++)
                {
                    DataRowView rv = pswdView[i];
                    rv.BeginEdit();
                    rv["ttlflg"] = 0;
                    rv["wt"] = 50;
                    rv.EndEdit();
                }
            }
            // When avday was just added, computes each item's average interval as the days from
            // first to last record divided by the number of gaps, using integer division. Example:
            // three records spanning 10 days give 10 / 2 = 5; items with fewer than 2 records get
            // 0.
            if (mstKCols4 < 10)
            {
                for (int i = 0; i < this.wwtDataSet.mstK.Rows.Count; i++)
                {
                    DataRow kRow = this.wwtDataSet.mstK.Rows[i];
                    int kId = Convert.ToInt32(kRow["ID"]);
                    DataView trView = new DataView(this.wwtDataSet.tblTr, "kID=" + kId.ToString(), "kdate ASC", DataViewRowState.CurrentRows);
                    long avday = 0;
                    if (trView.Count >= 2)
                    {
                        DateTime first = Convert.ToDateTime(trView[0]["kdate"]);
                        DateTime last = Convert.ToDateTime(trView[trView.Count - 1]["kdate"]);
                        long days = last.Subtract(first).Days;
                        avday = days / (trView.Count - 1);
                    }
                    kRow.BeginEdit();
                    kRow["avday"] = avday;
                    kRow.EndEdit();
                }
            }
            // Newly added lmt values start at 1 day for every item.
            if (mstKCols5 < 11)
            {
                for (int i = 0; i < this.wwtDataSet.mstK.Rows.Count; i++)
                {
                    DataRow kRow = this.wwtDataSet.mstK.Rows[i];
                    kRow.BeginEdit();
                    kRow["lmt"] = 1;
                    kRow.EndEdit();
                }
            }
            // When the license and alarm columns were just added, both start at 0 in the settings
            // row.
            if (pswdCols3 < 15)
            {
                DataRow pRow = this.wwtDataSet.tblPswd.Rows[0];
                pRow.BeginEdit();
                pRow["areha"] = 0;
                pRow["almflg"] = 0;
                pRow.EndEdit();
            }

            // All settings come from the first tblPswd row, which this code indexes directly as
            // Rows[0].
            DataRow setRow = this.wwtDataSet.tblPswd.Rows[0];
            if (setRow["tukiflg"] == DBNull.Value)
            {
                tukiflg = 0;
            }
            else
            {
                tukiflg = Convert.ToInt32(setRow["tukiflg"]);
            }

            //表示用テーブル
            adDataSet = new DataSet("adDataSet");
            // Tio columns mirror mstK plus ctgjun and ctgName from tblCtg; ID is the primary key,
            // so each item appears at most once.
            dTblTio = adDataSet.Tables.Add("Tio");
            dTblTio.Columns.Add("ID", typeof(long));
            dTblTio.Columns.Add("ctgID", typeof(long));
            dTblTio.Columns.Add("ctgjun", typeof(long));
            dTblTio.Columns.Add("jun", typeof(long));
            dTblTio.Columns.Add("name", typeof(string));
            dTblTio.Columns.Add("bmemo", typeof(string));
            dTblTio.Columns.Add("kdate", typeof(DateTime));
            dTblTio.Columns.Add("fcolor", typeof(long));
            dTblTio.Columns.Add("avday", typeof(long));
            dTblTio.Columns.Add("ctgName", typeof(string));
            dTblTio.Columns.Add("lmt", typeof(long));
            dTblTio.PrimaryKey = new DataColumn[] { dTblTio.Columns["ID"] };

            // Restores the alarm mode and the title-column settings; a width of 0 hides the
            // category column.
            almflg = Convert.ToInt32(setRow["almflg"]);
            // The gating check in the alarm-mode handlers sees true from here on.
            areha = true;
            ttlflg = Convert.ToInt32(setRow["ttlflg"]);
            ttlwt = Convert.ToInt32(setRow["wt"]);
            if (ttlflg == 0)
            {
                cHttl.Width = 0;
            }
            else
            {
                cHttl.Width = ttlwt;
            }

            // With no stored password, the list shows straight away with category sort and the
            // "all" filter; setting SelectedIndex also fires SelectedIndexChanged, which runs
            // Dsplist.
            if (setRow["pswd"] == DBNull.Value || string.IsNullOrEmpty(setRow["pswd"].ToString()))
            {
                ListSort = 0;
                makeCombo();
                comboBoxCtg.SelectedIndex = 0;
                Dsplist();
            }
            else
            {
                // Repeats the password prompt until it is cancelled or the exact text matches
                // (ordinal-free CompareTo, equal when it returns 0); each mismatch shows an error
                // and prompts again.
                bool passed = false;
                while (true)
                {
                    Pswd pswdForm = new Pswd();
                    if (pswdForm.ShowDialog() != DialogResult.OK)
                    {
                        break;
                    }
                    if (pswdForm.textBoxPass.Text.CompareTo(setRow["pswd"].ToString()) == 0)
                    {
                        dViewK = new DataView(this.wwtDataSet.mstK, "", "kana ASC", DataViewRowState.CurrentRows);
                        makeCombo();
                        Dsplist();
                        passed = true;
                        break;
                    }
                    MessageBox.Show("パスワードが間違っています", "Error");
                }
                // After a cancel the form stays open with the list and the category and settings
                // menus disabled, so no data is shown or edited.
                if (!passed)
                {
                    listView1.Enabled = false;
                    カテゴリー編集ToolStripMenuItem.Enabled = false;
                    設定ToolStripMenuItem.Enabled = false;
                }
            }

            //画面サイズ・列幅・フォントの復元
            if (setRow["fw"] != DBNull.Value)
            {
                fw = Convert.ToInt32(setRow["fw"]);
                fh = Convert.ToInt32(setRow["fh"]);
                columnHeader1.Width = Convert.ToInt32(setRow["w0"]);
                columnHeader2.Width = Convert.ToInt32(setRow["w1"]);
                columnHeader3.Width = Convert.ToInt32(setRow["w2"]);
                columnHeader4.Width = Convert.ToInt32(setRow["w3"]);
                columnHeader5.Width = Convert.ToInt32(setRow["w4"]);
                // Restores the saved window size, column widths and list font (style code as in
                // fontset), then places the window centred on the primary screen, shifted 20 px up
                // and left.
                listView1.Font = fontset(setRow["ftn"].ToString(), Convert.ToSingle(setRow["ftsz"]), Convert.ToInt32(setRow["ftst"]));
                comboBoxCtg.Font = listView1.Font;
                int screenHeight = Screen.PrimaryScreen.Bounds.Height;
                int screenWidth = Screen.PrimaryScreen.Bounds.Width;
                this.Size = new Size(fw, fh);
                // The list is docked to the bottom, so setting its height to the client height
                // minus the status strip minus 55 leaves 55 px above it for the menu and toolbar.
                listView1.Height = ClientSize.Height - statusStrip1.Height - 55;
                StartPosition = FormStartPosition.Manual;
                // Example: a screen 1920 px wide and a form 740 px wide give X = (1920 − 740) / 2
                // − 20 = 570.
                Location = new Point((screenWidth - this.Width) / 2 - 20, (screenHeight - this.Height) / 2 - 20);
            }
            // Runs even without saved settings, so the list height always fits the current client
            // size.
            listView1.Height = ClientSize.Height - statusStrip1.Height - 55;
        }
        /// <summary>
        /// Decodes the saved style code: 1 italic, 2 bold, 3 bold italic, and any other value
        /// regular. This matches the close handler, which adds 1 for italic and 2 for bold.
        /// </summary>
        private Font fontset(string ftname, float ftsize, int ftnum)
        {
            Font font;
            switch (ftnum)
            {
                case 1:
                    font = new Font(ftname, ftsize, FontStyle.Italic);
                    break;
                case 2:
                    font = new Font(ftname, ftsize, FontStyle.Bold);
                    break;
                case 3:
                    font = new Font(ftname, ftsize, FontStyle.Bold | FontStyle.Italic);
                    break;
                default:
                    font = new Font(ftname, ftsize, FontStyle.Regular);
                    break;
            }
            return font;
        }
        /// <summary>
        /// Rebuilds Tio, dVList and the ListView from the dataset, applying the category filter,
        /// search filter, sort order, title setting and month-display setting.
        /// </summary>
        private void Dsplist()
        {
            listView1.Items.Clear();
            dTblTio.Rows.Clear();
            string filter = "";
            // Index 0 is "all", so a category filter is added only for later indexes, using the
            // offset into dVctg.
            if (comboBoxCtg.SelectedIndex > 0)
            {
                filter = "ctgID=" + dVctg[comboBoxCtg.SelectedIndex - 1]["ID"].ToString();
            }
            // The search condition is ANDed with the category filter, or used alone when no
            // category is chosen.
            if (!string.IsNullOrEmpty(schstrg))
            {
                if (!string.IsNullOrEmpty(filter))
                {
                    filter = filter + " AND " + schcnd;
                }
                else
                {
                    filter = schcnd;
                }
            }
            // Copies each matching item into Tio, taking the category's jun and name from tblCtg
            // by primary key.
            dViewK = new DataView(this.wwtDataSet.mstK, filter, "ID ASC", DataViewRowState.CurrentRows);
            for (int i = 0; i < dViewK.Count; i++)
            {
                DataRow row = dTblTio.NewRow();
                row["ID"] = dViewK[i]["ID"];
                row["name"] = dViewK[i]["name"];
                row["kdate"] = dViewK[i]["lastdate"];
                row["ctgID"] = dViewK[i]["ctgID"];
                row["jun"] = dViewK[i]["jun"];
                row["fcolor"] = dViewK[i]["fcolor"];
                row["avday"] = dViewK[i]["avday"];
                row["lmt"] = dViewK[i]["lmt"];
                // Find needs a tblCtg row for every item's ctgID; category 0 is created at load
                // for this reason.
                DataRow ctgRow = this.wwtDataSet.tblCtg.Rows.Find(row["ctgID"]);
                row["ctgjun"] = ctgRow["jun"];
                row["ctgName"] = ctgRow["CtgName"];
                dTblTio.Rows.Add(row);
            }
            // Category order sorts by category jun, then item jun; the other mode sorts by last
            // date, oldest first.
            string sort = "";
            if (ListSort == 0)
            {
                sort = "ctgjun ASC,jun ASC";
            }
            else
            {
                sort = "kdate ASC";
            }
            // ListView items are added in dVList order, so item i corresponds to dVList[i] in
            // every handler that indexes by selection.
            dVList = new DataView(dTblTio, "", sort, DataViewRowState.CurrentRows);
            for (int i = 0; i < dVList.Count; i++)
            {
                string name = dVList[i]["name"].ToString();
                string dateText = "", elapsedText = "", diffText = "", memo = "";
                string ctgTitle = "";
                // With titles on and category sort, the category name appears only on the first
                // row of each category run; with date sort, every row shows its category.
                if (ttlflg == 1)
                {
                    if (ListSort == 0 && i - 1 >= 0 && Convert.ToInt64(dVList[i]["ctgID"]) != Convert.ToInt64(dVList[i - 1]["ctgID"]))
                    {
                        ctgTitle = dVList[i]["ctgName"].ToString();
                    }
                    else if (ListSort == 1)
                    {
                        ctgTitle = dVList[i]["ctgName"].ToString();
                    }
                    else if (i == 0)
                    {
                        ctgTitle = dVList[i]["ctgName"].ToString();
                    }
                }
                string id = dVList[i]["ID"].ToString();
                // The latest record is the item's tblTr row with the highest kno; items without
                // records show only their name.
                DataView trView = new DataView(this.wwtDataSet.tblTr, "kID=" + id, "kno DESC", DataViewRowState.CurrentRows);
                if (trView.Count > 0)
                {
                    DataRowView latest = trView[0];
                    DateTime kdate = Convert.ToDateTime(latest["kdate"]);
                    // Two-digit year, month and day, plus the abbreviated weekday name of the
                    // current culture.
                    dateText = string.Format("{0:yy/MM/dd(ddd)}", kdate);
                    long elapsed = DateTime.Today.Subtract(kdate).Days;
                    // Day display: below 365 days only days are shown; otherwise 365-day years
                    // plus remaining days. Example: 400 days gives "1年と35日".
                    if (tukiflg == 0)
                    {
                        if (elapsed < 365)
                        {
                            elapsedText = elapsed.ToString() + "日";
                        }
                        else
                        {
                            long years = elapsed / 365;
                            long days = elapsed - years * 365;
                            elapsedText = years.ToString() + "年と" + days.ToString() + "日";
                        }
                    }
                    else
                    {
                        // Month display uses 360-day years and 30-day months, omitting zero parts.
                        // Example: 400 days gives 1 year, (400 − 360) / 30 = 1 month and 10 days,
                        // so "1年と1ヵ月と10日"; 20 days gives "20日".
                        string yearText = "", monthText = "", dayText = "";
                        long years = elapsed / 360;
                        if (years > 0)
                        {
                            yearText = years.ToString() + "年と";
                        }
                        long months = (elapsed - years * 360) / 30;
                        if (months > 0)
                        {
                            monthText = months.ToString() + "ヵ月と";
                        }
                        long days = elapsed - years * 360 - months * 30;
                        dayText = days.ToString() + "日";
                        elapsedText = yearText + monthText + dayText;
                    }
                    // The stored diff of the latest record is formatted with the same two rules as
                    // the elapsed days.
                    long diff = Convert.ToInt64(latest["diff"]);
                    if (tukiflg == 0)
                    {
                        if (diff < 365)
                        {
                            diffText = diff.ToString() + "日";
                        }
                        else
                        {
                            long years = diff / 365;
                            long days = diff - years * 365;
                            diffText = years.ToString() + "年と" + days.ToString() + "日";
                        }
                    }
                    else
                    {
                        string yearText = "", monthText = "", dayText = "";
                        long years = diff / 360;
                        if (years > 0)
                        {
                            yearText = years.ToString() + "年と";
                        }
                        long months = (diff - years * 360) / 30;
                        if (months > 0)
                        {
                            monthText = months.ToString() + "ヵ月と";
                        }
                        long days = diff - years * 360 - months * 30;
                        dayText = days.ToString() + "日";
                        diffText = yearText + monthText + dayText;
                    }
                    memo = latest["memo"].ToString();
                }
                ListViewItem item = new ListViewItem(new string[] { ctgTitle, name, dateText, elapsedText, diffText, memo });
                // Even rows get a pale background here; the owner-draw handler repaints the same
                // banding.
                if (i % 2 == 0)
                {
                    item.BackColor = Color.LemonChiffon;
                }
                listView1.Items.Add(item);
            }
        }
        /// <summary>
        /// Opens the history dialog for the first selected item, passing it the list font and two
        /// column widths, then refreshes because records may have changed. The context menu's
        /// history item uses this handler too.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            ListView.SelectedIndexCollection selected = listView1.SelectedIndices;
            if (selected.Count == 0)
            {
                MessageBox.Show("選択されていません。", "Error");
                return;
            }
            int index = selected[0];
            // The ListView index is used directly in dVList because both share the order built by
            // Dsplist.
            long id = Convert.ToInt64(dVList[index]["ID"]);
            Sublist sub = new Sublist(id);
            sub.Text = dVList[index]["name"].ToString() + " 履歴";
            sub.frmMain = this;
            sub.Ft = listView1.Font;
            sub.datewdth = columnHeader2.Width;
            sub.diffwdth = columnHeader3.Width;
            sub.tukiflg = tukiflg;
            sub.ShowDialog();
            Dsplist();
        }
        /// <summary>
        /// Releases the mutex, then, unless this is a second instance or erFlg is set, writes the
        /// window and font settings into the settings row and saves all tables.
        /// </summary>
        private void Mainlist_FormClosing(object sender, FormClosingEventArgs e)
        {
            objMutex.Close();
            if (ErrorEnd == 1)
            {
                return;
            }
            if (erFlg == 1)
            {
                return;
            }
            DataRow row = this.wwtDataSet.tblPswd.Rows[0];
            row.BeginEdit();
            // Size is saved only when not minimized, so the next launch does not restore a
            // minimized size.
            if (WindowState != FormWindowState.Minimized)
            {
                row["fw"] = this.Width;
                row["fh"] = this.Height;
            }
            row["w0"] = columnHeader1.Width;
            row["w1"] = columnHeader2.Width;
            row["w2"] = columnHeader3.Width;
            row["w3"] = columnHeader4.Width;
            row["w4"] = columnHeader5.Width;
            row["ftn"] = listView1.Font.Name;
            row["ftsz"] = listView1.Font.Size;
            // Encodes the font style as the code fontset reads: italic adds 1, bold adds 2, so
            // bold italic is 3.
            int style = 0;
            if (listView1.Font.Italic)
            {
                style++;
            }
            if (listView1.Font.Bold)
            {
                style += 2;
            }
            row["ftst"] = style;
            row["ttlflg"] = ttlflg;
            row["wt"] = ttlwt;
            row["almflg"] = almflg;
            row["tukiflg"] = tukiflg;
            row.EndEdit();
            // Saving here is what writes every pending edit from this session to the database.
            SaveItem_Click(sender, e);
        }
        /// <summary>
        /// Opens the master editing dialog and refreshes the list when it closes.
        /// </summary>
        private void 事柄マスタ編集ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Kmst kmst = new Kmst();
            kmst.frmMain = this;
            kmst.Ft = listView1.Font;
            kmst.ShowDialog();
            Dsplist();
        }
        /// <summary>
        /// When a password is set, asks for it again before opening the password-setting dialog; a
        /// cancel returns without opening it. The settings are then saved straight away.
        /// </summary>
        private void パスワード設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataRow row = this.wwtDataSet.tblPswd.Rows[0];
            if (row["pswd"] != DBNull.Value && !string.IsNullOrEmpty(row["pswd"].ToString()))
            {
                bool passed = false;
                while (true)
                {
                    Pswd pswdForm = new Pswd();
                    if (pswdForm.ShowDialog() != DialogResult.OK)
                    {
                        break;
                    }
                    if (pswdForm.textBoxPass.Text.CompareTo(row["pswd"].ToString()) == 0)
                    {
                        passed = true;
                        break;
                    }
                    MessageBox.Show("パスワードが間違っています", "Error");
                }
                if (!passed)
                {
                    return;
                }
            }
            PswdSet pswdSet = new PswdSet();
            pswdSet.frmMain = this;
            pswdSet.ShowDialog();
            SaveItem_Click(sender, e);
        }
        /// <summary>
        /// Any header click flips between category order and date order; the clicked column is not
        /// used.
        /// </summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (ListSort == 0)
            {
                ListSort = 1;
            }
            else
            {
                ListSort = 0;
            }
            Dsplist();
        }
        /// <summary>
        /// Paints a header cell: pale fill, a separator line on the left, a line along the bottom,
        /// and bold teal text inset 6 px. Headers with left alignment keep the default near
        /// alignment.
        /// </summary>
        private void listView1_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            using (StringFormat sf = new StringFormat())
            {
                switch (e.Header.TextAlign)
                {
                    case HorizontalAlignment.Center:
                        sf.Alignment = StringAlignment.Center;
                        break;
                    case HorizontalAlignment.Right:
                        sf.Alignment = StringAlignment.Far;
                        break;
                }
                e.Graphics.FillRectangle(Brushes.Honeydew, e.Bounds);
                e.Graphics.DrawLine(Pens.Gainsboro, e.Bounds.X, 0, e.Bounds.X, e.Bounds.Height);
                e.Graphics.DrawLine(Pens.Gainsboro, e.Bounds.X, e.Bounds.Height - 1, e.Bounds.X + e.Bounds.Width, e.Bounds.Height - 1);
                Rectangle textRect = new Rectangle(e.Bounds.X + 6, e.Bounds.Y + 4, e.Bounds.Width - 12, 12);
                using (Font headerFont = new Font("Helvetica", 8f, FontStyle.Bold))
                {
                    e.Graphics.DrawString(e.Header.Text, headerFont, Brushes.Teal, textRect, sf);
                }
            }
        }
        /// <summary>
        /// Paints one cell. Colours come from the item's fcolor via dVList, and the elapsed-days
        /// column (header index 3) can be drawn bold red by the active alarm mode. The category
        /// column is always black, and selected rows use the highlight colour with white text.
        /// </summary>
        private void listView1_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            StringFormat sf = new StringFormat();
            switch (e.Header.TextAlign)
            {
                case HorizontalAlignment.Center:
                    sf.Alignment = StringAlignment.Center;
                    break;
                case HorizontalAlignment.Right:
                    sf.Alignment = StringAlignment.Far;
                    break;
            }
            // The text rectangle is inset 6 px horizontally and one font height tall.
            Rectangle textRect = new Rectangle(e.Bounds.X + 6, e.Bounds.Y + 1, e.Bounds.Width - 12, listView1.Font.Height);
            Rectangle cellRect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
            // fcolor is stored as an ARGB integer; the load handler sets black for new columns.
            SolidBrush itemBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32(dVList[e.Item.Index]["fcolor"])));
            if (!e.Item.Selected)
            {
                if (e.Item.Index % 2 == 0)
                {
                    e.Graphics.FillRectangle(Brushes.LemonChiffon, cellRect);
                }
                // Mode 0: no alarm, plain text in the item colour.
                if (almflg == 0)
                {
                    if (e.Header.Index != 0)
                    {
                        e.Graphics.DrawString(e.SubItem.Text, listView1.Font, itemBrush, textRect, sf);
                    }
                    else
                    {
                        e.Graphics.DrawString(e.SubItem.Text, listView1.Font, Brushes.Black, textRect, sf);
                    }
                }
                else if (almflg == 1)
                {
                    //前回経過日数と比較
                    bool alarm = false;
                    // Mode 1 alarms when the days since the latest record reach that record's
                    // diff. It needs at least two records. Example: diff 30 and 30 days elapsed
                    // gives an alarm.
                    if (e.Header.Index == 3)
                    {
                        string id = dVList[e.Item.Index]["ID"].ToString();
                        DataView trView = new DataView(this.wwtDataSet.tblTr, "kID=" + id, "kno DESC", DataViewRowState.CurrentRows);
                        if (trView.Count >= 2)
                        {
                            DataRowView latest = trView[0];
                            DateTime kdate = Convert.ToDateTime(latest["kdate"]);
                            long elapsed = DateTime.Today.Subtract(kdate).Days;
                            long limit = Convert.ToInt64(latest["diff"]);
                            if (elapsed >= limit)
                            {
                                alarm = true;
                                Font boldFont = new Font(listView1.Font.Name, listView1.Font.Size, FontStyle.Bold);
                                e.Graphics.DrawString(e.SubItem.Text, boldFont, Brushes.Red, textRect, sf);
                            }
                        }
                    }
                    if (!alarm)
                    {
                        if (e.Header.Index != 0)
                        {
                            e.Graphics.DrawString(e.SubItem.Text, listView1.Font, itemBrush, textRect, sf);
                        }
                        else
                        {
                            e.Graphics.DrawString(e.SubItem.Text, listView1.Font, Brushes.Black, textRect, sf);
                        }
                    }
                }
                else if (almflg == 2)
                {
                    //平均経過日数と比較
                    bool alarm = false;
                    if (e.Header.Index == 3)
                    {
                        string id = dVList[e.Item.Index]["ID"].ToString();
                        DataView trView = new DataView(this.wwtDataSet.tblTr, "kID=" + id, "kno DESC", DataViewRowState.CurrentRows);
                        if (trView.Count >= 2)
                        {
                            DataRowView latest = trView[0];
                            DateTime kdate = Convert.ToDateTime(latest["kdate"]);
                            long elapsed = DateTime.Today.Subtract(kdate).Days;
                            // Mode 2 compares the elapsed days with the item's avday; it also
                            // needs at least two records.
                            long limit = Convert.ToInt64(dVList[e.Item.Index]["avday"]);
                            if (elapsed >= limit)
                            {
                                alarm = true;
                                Font boldFont = new Font(listView1.Font.Name, listView1.Font.Size, FontStyle.Bold);
                                e.Graphics.DrawString(e.SubItem.Text, boldFont, Brushes.Red, textRect, sf);
                            }
                        }
                    }
                    if (!alarm)
                    {
                        if (e.Header.Index != 0)
                        {
                            e.Graphics.DrawString(e.SubItem.Text, listView1.Font, itemBrush, textRect, sf);
                        }
                        else
                        {
                            e.Graphics.DrawString(e.SubItem.Text, listView1.Font, Brushes.Black, textRect, sf);
                        }
                    }
                }
                else if (almflg == 3)
                {
                    //設定日数と比較
                    bool alarm = false;
                    // Mode 3 compares with the item's own lmt and needs only one record.
                    if (e.Header.Index == 3)
                    {
                        string id = dVList[e.Item.Index]["ID"].ToString();
                        DataView trView = new DataView(this.wwtDataSet.tblTr, "kID=" + id, "kno DESC", DataViewRowState.CurrentRows);
                        if (trView.Count >= 1)
                        {
                            DataRowView latest = trView[0];
                            DateTime kdate = Convert.ToDateTime(latest["kdate"]);
                            long elapsed = DateTime.Today.Subtract(kdate).Days;
                            long limit = Convert.ToInt64(dVList[e.Item.Index]["lmt"]);
                            if (elapsed >= limit)
                            {
                                alarm = true;
                                Font boldFont = new Font(listView1.Font.Name, listView1.Font.Size, FontStyle.Bold);
                                e.Graphics.DrawString(e.SubItem.Text, boldFont, Brushes.Red, textRect, sf);
                            }
                        }
                    }
                    if (!alarm)
                    {
                        if (e.Header.Index != 0)
                        {
                            e.Graphics.DrawString(e.SubItem.Text, listView1.Font, itemBrush, textRect, sf);
                        }
                        else
                        {
                            e.Graphics.DrawString(e.SubItem.Text, listView1.Font, Brushes.Black, textRect, sf);
                        }
                    }
                }
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, cellRect);
                e.Graphics.DrawString(e.SubItem.Text, listView1.Font, Brushes.White, textRect, sf);
            }
            // Grid lines: a top line on every row after the first and a left line on every column
            // after the first displayed one, drawn in the control colour.
            Pen gridPen = new Pen(SystemColors.Control, 1f);
            if (e.Item.Index > 0)
            {
                e.Graphics.DrawLine(gridPen, e.Bounds.X, e.Bounds.Y, e.Bounds.X + e.Bounds.Width, e.Bounds.Y);
            }
            if (e.Header.DisplayIndex > 0)
            {
                e.Graphics.DrawLine(gridPen, e.Bounds.X, e.Bounds.Y, e.Bounds.X, e.Bounds.Y + e.Bounds.Height);
            }
            // With titles on and category order, a green line over the first row of each new
            // category marks the group boundary.
            if (ttlflg == 1 && ListSort == 0 && e.Item.Index - 1 >= 0 && Convert.ToInt64(dVList[e.Item.Index]["ctgID"]) != Convert.ToInt64(dVList[e.Item.Index - 1]["ctgID"]))
            {
                Pen ctgPen = new Pen(Color.DarkSeaGreen, 1f);
                e.Graphics.DrawLine(ctgPen, e.Bounds.X, e.Bounds.Y, e.Bounds.X + e.Bounds.Width, e.Bounds.Y);
            }
        }
        /// <summary>
        /// Shows the version dialog.
        /// </summary>
        private void バージョン情報ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Version version = new Version();
            version.ShowDialog();
        }
        private void 使い方ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the help text file by relative path through the shell; any failure, such
                // as a missing file, shows a message.
                Process.Start("wwthelp.txt");
            }
            catch
            {
                MessageBox.Show("ヘルプファイルがなく、開けません");
            }
        }
        /// <summary>
        /// Lets the user choose the list font without the effects options; the combo box follows
        /// the list font, and the choice is saved on close.
        /// </summary>
        private void フォント設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fontDialog1.ShowEffects = false;
            fontDialog1.Font = listView1.Font;
            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                listView1.Font = fontDialog1.Font;
                comboBoxCtg.Font = listView1.Font;
            }
        }
        /// <summary>
        /// Keeps the list filling the client area below the 55 px header band; the minimized state
        /// is skipped because its client size is collapsed.
        /// </summary>
        private void Mainlist_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState != FormWindowState.Minimized)
            {
                listView1.Height = ClientSize.Height - statusStrip1.Height - 55;
            }
        }
        /// <summary>
        /// Opens the item editor for a new item (sID −10). After OK, if a category was being
        /// filtered, switches the combo to the index the editor reports, then refreshes.
        /// </summary>
        private void 事柄マスタ新規作成ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            KmstEdit edit = new KmstEdit();
            edit.frmM = this;
            edit.Ft = listView1.Font;
            edit.sID = -10;
            if (edit.ShowDialog() == DialogResult.OK)
            {
                if (comboBoxCtg.SelectedIndex > 0)
                {
                    comboBoxCtg.SelectedIndex = edit.selComboIndx;
                }
                Dsplist();
            }
        }
        /// <summary>
        /// Opens the item editor for the first selected item's ID, then follows the same category
        /// switch and refresh as creating a new item.
        /// </summary>
        private void 編集ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListView.SelectedIndexCollection selected = listView1.SelectedIndices;
            if (selected.Count == 0)
            {
                MessageBox.Show("選択されていません。", "Error");
                return;
            }
            int index = selected[0];
            long id = Convert.ToInt64(dVList[index]["ID"]);
            KmstEdit edit = new KmstEdit();
            edit.frmM = this;
            edit.Ft = listView1.Font;
            edit.sID = id;
            if (edit.ShowDialog() == DialogResult.OK)
            {
                if (comboBoxCtg.SelectedIndex > 0)
                {
                    comboBoxCtg.SelectedIndex = edit.selComboIndx;
                }
                Dsplist();
            }
        }
        /// <summary>
        /// Deletes the selected item after two confirmations, then deletes all of its tblTr
        /// records. The deletions stay in the dataset until the next save.
        /// </summary>
        private void マスタ削除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListView.SelectedIndexCollection selected = listView1.SelectedIndices;
            if (selected.Count == 0)
            {
                MessageBox.Show("選択されていません。", "Error");
                return;
            }
            int index = selected[0];
            long id = Convert.ToInt64(dVList[index]["ID"]);
            string name = dVList[index]["name"].ToString();
            if (MessageBox.Show("マスタ「" + name + "」を削除します。よろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            if (MessageBox.Show("属するデータも全て削除されます。よろしいですか？", "再確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            // Find looks the item up by mstK primary key; Delete marks the row for removal by the
            // next Update.
            DataRow kRow = this.wwtDataSet.mstK.Rows.Find(id);
            kRow.BeginEdit();
            kRow.Delete();
            kRow.EndEdit();
            // Deleted rows leave a CurrentRows view, so the loop fixes the count first and always
            // deletes index 0. Example: 3 records means three deletions of trView[0].
            DataView trView = new DataView(this.wwtDataSet.tblTr, "kID=" + id, "ID ASC", DataViewRowState.CurrentRows);
            int count = trView.Count;
            for (int i = 0; i < count; i++)
            {
                DataRowView rv = trView[0];
                rv.BeginEdit();
                rv.Delete();
                rv.EndEdit();
            }
            Dsplist();
        }
        /// <summary>
        /// Opens the category editor; after OK, rebuilds the combo, refreshes, and resets the
        /// filter to "all".
        /// </summary>
        private void カテゴリー編集ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CtgList ctgList = new CtgList();
            ctgList.frmM = this;
            ctgList.Ft = listView1.Font;
            if (ctgList.ShowDialog() == DialogResult.OK)
            {
                makeCombo();
                Dsplist();
                // The selection after Items.Clear is −1, so setting 0 fires SelectedIndexChanged
                // and refreshes once more.
                comboBoxCtg.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Every change of category filter rebuilds the list.
        /// </summary>
        private void comboBoxCtg_SelectedIndexChanged(object sender, EventArgs e)
        {
            Dsplist();
        }
        /// <summary>
        /// Reorders items within one category by dragging, renumbering jun in both Tio and mstK;
        /// reordering is allowed only while a single category is shown in category order.
        /// </summary>
        private void listView1_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem dragItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem));
                Point pt = listView1.PointToClient(new Point(e.X, e.Y));
                ListViewItem target = listView1.GetItemAt(pt.X, pt.Y);
                // A drop below the last item (no item at that point) counts as a drop onto the
                // last position.
                int toIndex = listView1.Items.IndexOf(target);
                if (toIndex == -1)
                {
                    toIndex = listView1.Items.Count - 1;
                }
                int fromIndex = dragItem.Index;
                if (toIndex != fromIndex)
                {
                    if (comboBoxCtg.SelectedIndex <= 0)
                    {
                        MessageBox.Show("順番の変更はカテゴリーを選択して行ってください");
                        return;
                    }
                    if (ListSort == 1)
                    {
                        MessageBox.Show("順番の変更は経過日数順表示の時にはできません");
                        return;
                    }
                }
                // Moving down: the dragged row gets jun 100000, so the live-sorted dVList moves it
                // to the end and the rows after it shift up one index. Each row from fromIndex to
                // toIndex − 1 then takes its predecessor's jun, and the dragged row takes the jun
                // of the target. Example: jun A0 B1 C2 D3, drag A to index 2: B0, C1, A2, D3.
                if (toIndex > fromIndex)
                {
                    DataRowView rv = dVList[fromIndex];
                    long jun = Convert.ToInt64(rv["jun"]);
                    rv.BeginEdit();
                    rv["jun"] = 100000;
                    rv.EndEdit();
                    for (int i = fromIndex; i < toIndex; i++)
                    {
                        rv = dVList[i];
                        long nextJun = Convert.ToInt64(rv["jun"]);
                        DataRow kRow = this.wwtDataSet.mstK.Rows.Find(rv["ID"]);
                        kRow.BeginEdit();
                        kRow["jun"] = jun;
                        kRow.EndEdit();
                        rv.BeginEdit();
                        rv["jun"] = jun;
                        rv.EndEdit();
                        jun = nextJun;
                    }
                    // The dragged row now sits last in the view, so it is found there rather than
                    // at its old index.
                    rv = dVList[dVList.Count - 1];
                    rv.BeginEdit();
                    rv["jun"] = jun;
                    rv.EndEdit();
                    DataRow movedRow = this.wwtDataSet.mstK.Rows.Find(rv["ID"]);
                    movedRow.BeginEdit();
                    movedRow["jun"] = jun;
                    movedRow.EndEdit();
                }
                else if (toIndex < fromIndex)
                {
                    // Moving up: after the same move to the end, the rows from fromIndex − 1 down
                    // to toIndex keep their indexes and each takes the jun of the row after it,
                    // freeing the target's jun for the dragged row. Example: A0 B1 C2 D3, drag D
                    // to index 1: A0, D1, B2, C3.
                    DataRowView rv = dVList[fromIndex];
                    long jun = Convert.ToInt64(rv["jun"]);
                    rv.BeginEdit();
                    rv["jun"] = 100000;
                    rv.EndEdit();
                    for (int i = fromIndex - 1; i >= toIndex; i--)
                    {
                        rv = dVList[i];
                        long nextJun = Convert.ToInt64(rv["jun"]);
                        rv.BeginEdit();
                        rv["jun"] = jun;
                        rv.EndEdit();
                        DataRow kRow = this.wwtDataSet.mstK.Rows.Find(rv["ID"]);
                        kRow.BeginEdit();
                        kRow["jun"] = jun;
                        kRow.EndEdit();
                        jun = nextJun;
                    }
                    rv = dVList[dVList.Count - 1];
                    rv.BeginEdit();
                    rv["jun"] = jun;
                    rv.EndEdit();
                    DataRow movedRow = this.wwtDataSet.mstK.Rows.Find(rv["ID"]);
                    movedRow.BeginEdit();
                    movedRow["jun"] = jun;
                    movedRow.EndEdit();
                }
                // After a real move, refreshes the list and selects the dropped item at its new
                // position.
                if (toIndex != fromIndex)
                {
                    Dsplist();
                    if (toIndex >= 0)
                    {
                        listView1.SelectedIndices.Add(toIndex);
                        listView1.EnsureVisible(toIndex);
                    }
                }
            }
        }
        /// <summary>
        /// Bitmaps or files dragged in get the copy effect; anything else, such as an item dragged
        /// within the list, gets move.
        /// </summary>
        private void listView1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Bitmap) || e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }
            e.Effect = DragDropEffects.Move;
        }
        /// <summary>
        /// Starts a drag carrying the ListViewItem itself, which the drop handler retrieves by
        /// type.
        /// </summary>
        private void listView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            listView1.DoDragDrop(e.Item, DragDropEffects.Move);
        }
        /// <summary>
        /// Moves every selected item into one chosen category, appending them after that category's
        /// highest jun.
        /// </summary>
        private void 一括カテゴリー変更ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListView.SelectedIndexCollection selected = listView1.SelectedIndices;
            if (selected.Count == 0)
            {
                return;
            }
            // IDs are collected before the dialog because the refresh that follows rebuilds
            // dVList.
            List<long> ids = new List<long>();
            for (int i = 0; i < selected.Count; i++)
            {
                DataRowView rv = dVList[selected[i]];
                ids.Add(Convert.ToInt64(rv["ID"]));
            }
            CtgChg ctgChg = new CtgChg();
            ctgChg.frmM = this;
            ctgChg.Ft = listView1.Font;
            if (ctgChg.ShowDialog() == DialogResult.OK)
            {
                // selIndx indexes dVctg directly, so the combo index is selIndx + 1.
                long ctgId = Convert.ToInt64(dVctg[ctgChg.selIndx]["ID"]);
                DataView ctgView = new DataView(this.wwtDataSet.mstK, "ctgID=" + ctgId.ToString(), "jun DESC", DataViewRowState.CurrentRows);
                long jun = 0;
                // Example: the target category's highest jun is 4, so three moved items get 5, 6
                // and 7 in selection order; an empty category starts at 0.
                if (ctgView.Count > 0)
                {
                    jun = Convert.ToInt64(ctgView[0]["jun"]) + 1;
                }
                for (int i = 0; i < ids.Count; i++)
                {
                    DataRow kRow = this.wwtDataSet.mstK.Rows.Find(ids[i]);
                    kRow.BeginEdit();
                    kRow["jun"] = jun;
                    kRow["ctgID"] = ctgId;
                    kRow.EndEdit();
                    jun++;
                }
                comboBoxCtg.SelectedIndex = ctgChg.selIndx + 1;
                Dsplist();
            }
        }
        /// <summary>
        /// Shows the memo of the first selected item's latest record in the status bar, or clears
        /// the bar when nothing is selected.
        /// </summary>
        private void listView1_MouseClick(object sender, MouseEventArgs e)
        {
            ListView.SelectedIndexCollection selected = listView1.SelectedIndices;
            if (selected.Count == 0)
            {
                toolStripStatusLabel1.Text = "";
                return;
            }
            // The label has AutoSize off, so it is stretched to the strip width minus 20 to show
            // long memos.
            toolStripStatusLabel1.Width = statusStrip1.Width - 20;
            string id = dVList[selected[0]]["ID"].ToString();
            DataView trView = new DataView(this.wwtDataSet.tblTr, "kID=" + id, "kno DESC", DataViewRowState.CurrentRows);
            if (trView.Count > 0)
            {
                DataRowView latest = trView[0];
                string memo = latest["memo"].ToString();
                toolStripStatusLabel1.Text = memo;
            }
        }
        /// <summary>
        /// Syncs the check marks from the current flags each time the pointer enters the settings
        /// menu, before the dropdown is shown.
        /// </summary>
        private void 設定ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            if (ttlflg == 0)
            {
                カテゴリー見出しToolStripMenuItem.Checked = false;
            }
            else
            {
                カテゴリー見出しToolStripMenuItem.Checked = true;
            }
            なしToolStripMenuItem.Checked = false;
            前回経過日数と比較ToolStripMenuItem.Checked = false;
            平均経過日数と比較ToolStripMenuItem.Checked = false;
            設定日数と比較ToolStripMenuItem.Checked = false;
            // Any alarm mode other than 0, 1 or 2 checks the third alarm item.
            if (almflg == 0)
            {
                なしToolStripMenuItem.Checked = true;
            }
            else if (almflg == 1)
            {
                前回経過日数と比較ToolStripMenuItem.Checked = true;
            }
            else if (almflg == 2)
            {
                平均経過日数と比較ToolStripMenuItem.Checked = true;
            }
            else
            {
                設定日数と比較ToolStripMenuItem.Checked = true;
            }
            if (tukiflg == 1)
            {
                月表示ToolStripMenuItem.Checked = true;
                return;
            }
            月表示ToolStripMenuItem.Checked = false;
        }
        /// <summary>
        /// Toggles the category column; the width is set after the flag changes, so the width
        /// handler does not store the 0 used to hide the column.
        /// </summary>
        private void カテゴリー見出しToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ttlflg = 1 - ttlflg;
            if (ttlflg == 0)
            {
                cHttl.Width = 0;
            }
            else
            {
                cHttl.Width = ttlwt;
            }
            Dsplist();
        }
        /// <summary>
        /// Remembers the category column width only while the column is shown.
        /// </summary>
        private void listView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (ttlflg == 1)
            {
                ttlwt = cHttl.Width;
            }
        }
        /// <summary>
        /// Alarm mode 0: no highlighting.
        /// </summary>
        private void なしToolStripMenuItem_Click(object sender, EventArgs e)
        {
            almflg = 0;
            Dsplist();
        }
        /// <summary>
        /// Alarm modes 1 and 2 are enabled only while areha is true; otherwise a notice is shown
        /// and the mode is unchanged.
        /// </summary>
        private void 前回経過日数と比較ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (areha)
            {
                almflg = 1;
                Dsplist();
                return;
            }
            MessageBox.Show("フリー版では使用できません。", "通知", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        private void 平均経過日数と比較ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (areha)
            {
                almflg = 2;
                Dsplist();
                return;
            }
            MessageBox.Show("フリー版では使用できません。", "通知", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// License registration: after one failed attempt the dialog's inputs are disabled until
        /// restart.
        /// </summary>
        private void ライセンス登録ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Lice lice = new Lice();
            if (trycnt > 0)
            {
                lice.label1.Text = "一度アプリを閉じてください。";
                lice.textBox1.Enabled = false;
                lice.button1.Enabled = false;
                lice.textBox2.Enabled = false;
                lice.textBox3.Enabled = false;
            }
            if (lice.ShowDialog() == DialogResult.OK)
            {
                DateTime today = DateTime.Today.Date;
                string userName = lice.textBox1.Text;
                // The two 5-character boxes are joined into one 10-character code.
                string entered = lice.textBox2.Text + lice.textBox3.Text;
                string upper = license(string.Format("{0:yyyyMMdd}", today), userName);
                // Accepts codes issued from 12 days ago up to today: the code must fall between
                // the values computed for those two dates. Comparison is on strings, so it matches
                // numeric order only when both are the same length.
                DateTime earliest = today.AddDays(-12d);
                string lower = license(string.Format("{0:yyyyMMdd}", earliest), userName);
                if (lower.CompareTo(entered) <= 0 && upper.CompareTo(entered) >= 0 && lice.textBox2.TextLength == 5 && lice.textBox3.TextLength == 5)
                {
                    DataRow row = this.wwtDataSet.tblPswd.Rows[0];
                    row.BeginEdit();
                    row["areha"] = 1;
                    row.EndEdit();
                    areha = true;
                    MessageBox.Show("登録を完了しました。", "通知", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // A failed attempt marks trycnt, so further tries need a restart.
                trycnt = 1;
                MessageBox.Show("ライセンス番号が正しくありません。", "通知", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Turns a digit string and a name into a number: value × 365 + 37785, then × 137 + 1465,
        /// plus the sum of the name's UTF-16 code units × 1,000,000. Example: digits "100" and name
        /// "AB" give (36500 + 37785) × 137 + 1465 = 10,178,510, plus 131,000,000, which is
        /// 141,178,510.
        /// </summary>
        private string license(string issue, string VecNo)
        {
            // Dashes are stripped before parsing, so digit strings with separators also convert.
            string digits = issue.Replace("-", "");
            long value = Convert.ToInt64(digits);
            long value1 = 365;
            long value2 = 37785;
            long value3 = 137;
            long value4 = 1465;
            long code = value * value1 + value2;
            code = code * value3 + value4;
            long charSum = 0;
            for (int i = 0; i < VecNo.Length; i++)
            {
                charSum += VecNo[i];
            }
            code += charSum * 1000000;
            return code.ToString();
        }
        /// <summary>
        /// Toggles between the day display and the year-month-day display, then refreshes.
        /// </summary>
        private void 月表示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tukiflg = 1 - tukiflg;
            Dsplist();
        }
        /// <summary>
        /// Escapes text for a DataView LIKE pattern: *, %, [ and ] are wrapped in brackets so that
        /// they match literally, and single quotes are doubled so the string literal stays closed.
        /// Example: "50%" becomes "50[%]" and "a'b" becomes "a''b".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Search dialog, prefilled with the previous text; OK builds a name filter that matches
        /// anywhere in the name, and empty text clears it.
        /// </summary>
        private void 検索ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Schkey schkey = new Schkey();
            schkey.frmMain = this;
            schkey.Ft = listView1.Font;
            schkey.textBox1.Text = schstrg;
            if (schkey.ShowDialog() == DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(schkey.textBox1.Text))
                {
                    // The leading and trailing * are RowFilter wildcards; the user text between
                    // them is escaped so it matches literally.
                    schcnd = "(name like '*" + EscapeLikeValue(schkey.textBox1.Text) + "*')";
                    schstrg = schkey.textBox1.Text;
                }
                else
                {
                    schcnd = "";
                    schstrg = "";
                }
                Dsplist();
            }
        }
        /// <summary>
        /// Alarm mode 3, the per-item day limit; unlike modes 1 and 2, this handler does not check
        /// areha.
        /// </summary>
        private void 設定日数と比較ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            almflg = 3;
            Dsplist();
        }

        /// <summary>
        /// Designer container; the context menu and binding sources are registered in it, so they
        /// are disposed with it.
        /// </summary>
        private IContainer components;
        private MenuStrip menuStrip1;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ToolStripMenuItem カテゴリー編集ToolStripMenuItem;
        private BindingSource mstKBindingSource;
        private WhenWasThat.wwtDataSetTableAdapters.mstKTableAdapter mstKTableAdapter;
        private BindingSource tblTrBindingSource;
        private WhenWasThat.wwtDataSetTableAdapters.tblTrTableAdapter tblTrTableAdapter;
        private BindingSource tblPswdBindingSource;
        private WhenWasThat.wwtDataSetTableAdapters.tblPswdTableAdapter tblPswdTableAdapter;
        private ToolStripMenuItem 設定ToolStripMenuItem;
        private ToolStripMenuItem ヘルプToolStripMenuItem;
        private ToolStripMenuItem 使い方ToolStripMenuItem;
        private ToolStripMenuItem バージョン情報ToolStripMenuItem;
        private ToolStripMenuItem フォント設定ToolStripMenuItem;
        private ToolStripMenuItem パスワード設定ToolStripMenuItem;
        private FontDialog fontDialog1;
        private BindingSource tblCtgBindingSource;
        private WhenWasThat.wwtDataSetTableAdapters.tblCtgTableAdapter tblCtgTableAdapter;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 事柄マスタ新規作成ToolStripMenuItem;
        private ToolStripMenuItem 編集ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem マスタ削除ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem 一括カテゴリー変更ToolStripMenuItem;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripMenuItem 履歴画面へToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStrip toolStrip1;
        private ToolStripComboBox comboBoxCtg;
        private ToolStripMenuItem カテゴリー見出しToolStripMenuItem;
        private ColumnHeader cHttl;
        private ToolStripMenuItem アラーム表示ToolStripMenuItem;
        private ToolStripMenuItem なしToolStripMenuItem;
        private ToolStripMenuItem 前回経過日数と比較ToolStripMenuItem;
        private ToolStripMenuItem 平均経過日数と比較ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem ライセンス登録ToolStripMenuItem;
        private ToolStripMenuItem 月表示ToolStripMenuItem;
        private ToolStripMenuItem 検索ToolStripMenuItem;
        private ToolStripMenuItem 設定日数と比較ToolStripMenuItem;

        /// <summary>
        /// Disposes the designer components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates and lays out the menus, the owner-drawn details ListView (category column first,
        /// then item, date, elapsed days, previous interval and memo), the context menu, status
        /// strip, category combo, dataset, binding sources and table adapters, and wires every
        /// event handler above. OwnerDraw is on, so the two draw handlers paint all headers and
        /// cells.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Mainlist));
            this.menuStrip1 = new MenuStrip();
            this.カテゴリー編集ToolStripMenuItem = new ToolStripMenuItem();
            this.設定ToolStripMenuItem = new ToolStripMenuItem();
            this.フォント設定ToolStripMenuItem = new ToolStripMenuItem();
            this.パスワード設定ToolStripMenuItem = new ToolStripMenuItem();
            this.カテゴリー見出しToolStripMenuItem = new ToolStripMenuItem();
            this.アラーム表示ToolStripMenuItem = new ToolStripMenuItem();
            this.なしToolStripMenuItem = new ToolStripMenuItem();
            this.前回経過日数と比較ToolStripMenuItem = new ToolStripMenuItem();
            this.平均経過日数と比較ToolStripMenuItem = new ToolStripMenuItem();
            this.月表示ToolStripMenuItem = new ToolStripMenuItem();
            this.検索ToolStripMenuItem = new ToolStripMenuItem();
            this.ヘルプToolStripMenuItem = new ToolStripMenuItem();
            this.使い方ToolStripMenuItem = new ToolStripMenuItem();
            this.バージョン情報ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.ライセンス登録ToolStripMenuItem = new ToolStripMenuItem();
            this.listView1 = new ListView();
            this.cHttl = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.履歴画面へToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.編集ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.事柄マスタ新規作成ToolStripMenuItem = new ToolStripMenuItem();
            this.一括カテゴリー変更ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.マスタ削除ToolStripMenuItem = new ToolStripMenuItem();
            this.fontDialog1 = new FontDialog();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStrip1 = new ToolStrip();
            this.comboBoxCtg = new ToolStripComboBox();
            this.wwtDataSet = new wwtDataSet();
            this.mstKBindingSource = new BindingSource(this.components);
            this.mstKTableAdapter = new WhenWasThat.wwtDataSetTableAdapters.mstKTableAdapter();
            this.tblTrBindingSource = new BindingSource(this.components);
            this.tblTrTableAdapter = new WhenWasThat.wwtDataSetTableAdapters.tblTrTableAdapter();
            this.tblPswdBindingSource = new BindingSource(this.components);
            this.tblPswdTableAdapter = new WhenWasThat.wwtDataSetTableAdapters.tblPswdTableAdapter();
            this.tblCtgBindingSource = new BindingSource(this.components);
            this.tblCtgTableAdapter = new WhenWasThat.wwtDataSetTableAdapters.tblCtgTableAdapter();
            this.設定日数と比較ToolStripMenuItem = new ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((ISupportInitialize)(this.wwtDataSet)).BeginInit();
            ((ISupportInitialize)(this.mstKBindingSource)).BeginInit();
            ((ISupportInitialize)(this.tblTrBindingSource)).BeginInit();
            ((ISupportInitialize)(this.tblPswdBindingSource)).BeginInit();
            ((ISupportInitialize)(this.tblCtgBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.カテゴリー編集ToolStripMenuItem,
            this.設定ToolStripMenuItem,
            this.検索ToolStripMenuItem,
            this.ヘルプToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(740, 26);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // カテゴリー編集ToolStripMenuItem
            // 
            this.カテゴリー編集ToolStripMenuItem.Name = "カテゴリー編集ToolStripMenuItem";
            this.カテゴリー編集ToolStripMenuItem.Size = new Size(104, 22);
            this.カテゴリー編集ToolStripMenuItem.Text = "カテゴリー編集";
            this.カテゴリー編集ToolStripMenuItem.Click += new EventHandler(this.カテゴリー編集ToolStripMenuItem_Click);
            // 
            // 設定ToolStripMenuItem
            // 
            this.設定ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.フォント設定ToolStripMenuItem,
            this.パスワード設定ToolStripMenuItem,
            this.カテゴリー見出しToolStripMenuItem,
            this.アラーム表示ToolStripMenuItem,
            this.月表示ToolStripMenuItem});
            this.設定ToolStripMenuItem.Name = "設定ToolStripMenuItem";
            this.設定ToolStripMenuItem.Size = new Size(44, 22);
            this.設定ToolStripMenuItem.Text = "設定";
            this.設定ToolStripMenuItem.MouseEnter += new EventHandler(this.設定ToolStripMenuItem_MouseEnter);
            // 
            // フォント設定ToolStripMenuItem
            // 
            this.フォント設定ToolStripMenuItem.Name = "フォント設定ToolStripMenuItem";
            this.フォント設定ToolStripMenuItem.Size = new Size(160, 22);
            this.フォント設定ToolStripMenuItem.Text = "フォント設定";
            this.フォント設定ToolStripMenuItem.Click += new EventHandler(this.フォント設定ToolStripMenuItem_Click);
            // 
            // パスワード設定ToolStripMenuItem
            // 
            this.パスワード設定ToolStripMenuItem.Name = "パスワード設定ToolStripMenuItem";
            this.パスワード設定ToolStripMenuItem.Size = new Size(160, 22);
            this.パスワード設定ToolStripMenuItem.Text = "パスワード設定";
            this.パスワード設定ToolStripMenuItem.Click += new EventHandler(this.パスワード設定ToolStripMenuItem_Click);
            // 
            // カテゴリー見出しToolStripMenuItem
            // 
            this.カテゴリー見出しToolStripMenuItem.Name = "カテゴリー見出しToolStripMenuItem";
            this.カテゴリー見出しToolStripMenuItem.Size = new Size(160, 22);
            this.カテゴリー見出しToolStripMenuItem.Text = "カテゴリー列";
            this.カテゴリー見出しToolStripMenuItem.Click += new EventHandler(this.カテゴリー見出しToolStripMenuItem_Click);
            // 
            // アラーム表示ToolStripMenuItem
            // 
            this.アラーム表示ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.なしToolStripMenuItem,
            this.前回経過日数と比較ToolStripMenuItem,
            this.平均経過日数と比較ToolStripMenuItem,
            this.設定日数と比較ToolStripMenuItem});
            this.アラーム表示ToolStripMenuItem.Name = "アラーム表示ToolStripMenuItem";
            this.アラーム表示ToolStripMenuItem.Size = new Size(160, 22);
            this.アラーム表示ToolStripMenuItem.Text = "アラーム表示";
            // 
            // なしToolStripMenuItem
            // 
            this.なしToolStripMenuItem.Name = "なしToolStripMenuItem";
            this.なしToolStripMenuItem.Size = new Size(184, 22);
            this.なしToolStripMenuItem.Text = "なし";
            this.なしToolStripMenuItem.Click += new EventHandler(this.なしToolStripMenuItem_Click);
            // 
            // 前回経過日数と比較ToolStripMenuItem
            // 
            this.前回経過日数と比較ToolStripMenuItem.Name = "前回経過日数と比較ToolStripMenuItem";
            this.前回経過日数と比較ToolStripMenuItem.Size = new Size(184, 22);
            this.前回経過日数と比較ToolStripMenuItem.Text = "前回経過日数と比較";
            this.前回経過日数と比較ToolStripMenuItem.Click += new EventHandler(this.前回経過日数と比較ToolStripMenuItem_Click);
            // 
            // 平均経過日数と比較ToolStripMenuItem
            // 
            this.平均経過日数と比較ToolStripMenuItem.Name = "平均経過日数と比較ToolStripMenuItem";
            this.平均経過日数と比較ToolStripMenuItem.Size = new Size(184, 22);
            this.平均経過日数と比較ToolStripMenuItem.Text = "平均経過日数と比較";
            this.平均経過日数と比較ToolStripMenuItem.Click += new EventHandler(this.平均経過日数と比較ToolStripMenuItem_Click);
            // 
            // 月表示ToolStripMenuItem
            // 
            this.月表示ToolStripMenuItem.Name = "月表示ToolStripMenuItem";
            this.月表示ToolStripMenuItem.Size = new Size(160, 22);
            this.月表示ToolStripMenuItem.Text = "月表示";
            this.月表示ToolStripMenuItem.Click += new EventHandler(this.月表示ToolStripMenuItem_Click);
            // 
            // 検索ToolStripMenuItem
            // 
            this.検索ToolStripMenuItem.Name = "検索ToolStripMenuItem";
            this.検索ToolStripMenuItem.Size = new Size(44, 22);
            this.検索ToolStripMenuItem.Text = "検索";
            this.検索ToolStripMenuItem.Click += new EventHandler(this.検索ToolStripMenuItem_Click);
            // 
            // ヘルプToolStripMenuItem
            // 
            this.ヘルプToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.使い方ToolStripMenuItem,
            this.バージョン情報ToolStripMenuItem,
            this.toolStripSeparator4,
            this.ライセンス登録ToolStripMenuItem});
            this.ヘルプToolStripMenuItem.Name = "ヘルプToolStripMenuItem";
            this.ヘルプToolStripMenuItem.Size = new Size(56, 22);
            this.ヘルプToolStripMenuItem.Text = "ヘルプ";
            // 
            // 使い方ToolStripMenuItem
            // 
            this.使い方ToolStripMenuItem.Name = "使い方ToolStripMenuItem";
            this.使い方ToolStripMenuItem.Size = new Size(160, 22);
            this.使い方ToolStripMenuItem.Text = "使い方";
            this.使い方ToolStripMenuItem.Click += new EventHandler(this.使い方ToolStripMenuItem_Click);
            // 
            // バージョン情報ToolStripMenuItem
            // 
            this.バージョン情報ToolStripMenuItem.Name = "バージョン情報ToolStripMenuItem";
            this.バージョン情報ToolStripMenuItem.Size = new Size(160, 22);
            this.バージョン情報ToolStripMenuItem.Text = "バージョン情報";
            this.バージョン情報ToolStripMenuItem.Click += new EventHandler(this.バージョン情報ToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(157, 6);
            // 
            // ライセンス登録ToolStripMenuItem
            // 
            this.ライセンス登録ToolStripMenuItem.Name = "ライセンス登録ToolStripMenuItem";
            this.ライセンス登録ToolStripMenuItem.Size = new Size(160, 22);
            this.ライセンス登録ToolStripMenuItem.Text = "ライセンス登録";
            this.ライセンス登録ToolStripMenuItem.Click += new EventHandler(this.ライセンス登録ToolStripMenuItem_Click);
            // 
            // listView1
            // 
            this.listView1.AllowDrop = true;
            this.listView1.BackColor = SystemColors.Window;
            this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.cHttl,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listView1.ContextMenuStrip = this.contextMenuStrip1;
            this.listView1.Dock = DockStyle.Bottom;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(0, 55);
            this.listView1.Name = "listView1";
            this.listView1.OwnerDraw = true;
            this.listView1.Size = new Size(740, 262);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(this.listView1_DrawColumnHeader);
            this.listView1.MouseClick += new MouseEventHandler(this.listView1_MouseClick);
            this.listView1.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.listView1_ColumnWidthChanged);
            this.listView1.DoubleClick += new EventHandler(this.listView1_DoubleClick);
            this.listView1.DragDrop += new DragEventHandler(this.listView1_DragDrop);
            this.listView1.ColumnClick += new ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView1.DragEnter += new DragEventHandler(this.listView1_DragEnter);
            this.listView1.ItemDrag += new ItemDragEventHandler(this.listView1_ItemDrag);
            this.listView1.DrawSubItem += new DrawListViewSubItemEventHandler(this.listView1_DrawSubItem);
            // 
            // cHttl
            // 
            this.cHttl.Text = "カテゴリー";
            this.cHttl.Width = 50;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "事柄";
            this.columnHeader1.Width = 144;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "日付";
            this.columnHeader2.Width = 90;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "経過日数";
            this.columnHeader3.TextAlign = HorizontalAlignment.Right;
            this.columnHeader3.Width = 66;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "前回の間隔";
            this.columnHeader4.TextAlign = HorizontalAlignment.Right;
            this.columnHeader4.Width = 84;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "メモ";
            this.columnHeader5.Width = 296;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.履歴画面へToolStripMenuItem,
            this.toolStripSeparator3,
            this.編集ToolStripMenuItem,
            this.toolStripSeparator1,
            this.事柄マスタ新規作成ToolStripMenuItem,
            this.一括カテゴリー変更ToolStripMenuItem,
            this.toolStripSeparator2,
            this.マスタ削除ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(185, 132);
            // 
            // 履歴画面へToolStripMenuItem
            // 
            this.履歴画面へToolStripMenuItem.Name = "履歴画面へToolStripMenuItem";
            this.履歴画面へToolStripMenuItem.Size = new Size(184, 22);
            this.履歴画面へToolStripMenuItem.Text = "履歴画面へ";
            this.履歴画面へToolStripMenuItem.Click += new EventHandler(this.listView1_DoubleClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(181, 6);
            // 
            // 編集ToolStripMenuItem
            // 
            this.編集ToolStripMenuItem.Name = "編集ToolStripMenuItem";
            this.編集ToolStripMenuItem.Size = new Size(184, 22);
            this.編集ToolStripMenuItem.Text = "マスタ編集";
            this.編集ToolStripMenuItem.Click += new EventHandler(this.編集ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(181, 6);
            // 
            // 事柄マスタ新規作成ToolStripMenuItem
            // 
            this.事柄マスタ新規作成ToolStripMenuItem.Name = "事柄マスタ新規作成ToolStripMenuItem";
            this.事柄マスタ新規作成ToolStripMenuItem.Size = new Size(184, 22);
            this.事柄マスタ新規作成ToolStripMenuItem.Text = "事柄マスタ新規作成";
            this.事柄マスタ新規作成ToolStripMenuItem.Click += new EventHandler(this.事柄マスタ新規作成ToolStripMenuItem_Click);
            // 
            // 一括カテゴリー変更ToolStripMenuItem
            // 
            this.一括カテゴリー変更ToolStripMenuItem.Name = "一括カテゴリー変更ToolStripMenuItem";
            this.一括カテゴリー変更ToolStripMenuItem.Size = new Size(184, 22);
            this.一括カテゴリー変更ToolStripMenuItem.Text = "一括カテゴリー変更";
            this.一括カテゴリー変更ToolStripMenuItem.Click += new EventHandler(this.一括カテゴリー変更ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(181, 6);
            // 
            // マスタ削除ToolStripMenuItem
            // 
            this.マスタ削除ToolStripMenuItem.Name = "マスタ削除ToolStripMenuItem";
            this.マスタ削除ToolStripMenuItem.Size = new Size(184, 22);
            this.マスタ削除ToolStripMenuItem.Text = "マスタ削除";
            this.マスタ削除ToolStripMenuItem.Click += new EventHandler(this.マスタ削除ToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new Point(0, 317);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(740, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.BackColor = SystemColors.Control;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(0, 17);
            this.toolStripStatusLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.comboBoxCtg});
            this.toolStrip1.Location = new Point(0, 26);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(740, 26);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // comboBoxCtg
            // 
            this.comboBoxCtg.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCtg.Name = "comboBoxCtg";
            this.comboBoxCtg.Size = new Size(181, 26);
            this.comboBoxCtg.SelectedIndexChanged += new EventHandler(this.comboBoxCtg_SelectedIndexChanged);
            // 
            // wwtDataSet
            // 
            this.wwtDataSet.DataSetName = "wwtDataSet";
            this.wwtDataSet.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // mstKBindingSource
            // 
            this.mstKBindingSource.DataMember = "mstK";
            this.mstKBindingSource.DataSource = this.wwtDataSet;
            // 
            // mstKTableAdapter
            // 
            this.mstKTableAdapter.ClearBeforeFill = true;
            // 
            // tblTrBindingSource
            // 
            this.tblTrBindingSource.DataMember = "tblTr";
            this.tblTrBindingSource.DataSource = this.wwtDataSet;
            // 
            // tblTrTableAdapter
            // 
            this.tblTrTableAdapter.ClearBeforeFill = true;
            // 
            // tblPswdBindingSource
            // 
            this.tblPswdBindingSource.DataMember = "tblPswd";
            this.tblPswdBindingSource.DataSource = this.wwtDataSet;
            // 
            // tblPswdTableAdapter
            // 
            this.tblPswdTableAdapter.ClearBeforeFill = true;
            // 
            // tblCtgBindingSource
            // 
            this.tblCtgBindingSource.DataMember = "tblCtg";
            this.tblCtgBindingSource.DataSource = this.wwtDataSet;
            // 
            // tblCtgTableAdapter
            // 
            this.tblCtgTableAdapter.ClearBeforeFill = true;
            // 
            // 設定日数と比較ToolStripMenuItem
            // 
            this.設定日数と比較ToolStripMenuItem.Name = "設定日数と比較ToolStripMenuItem";
            this.設定日数と比較ToolStripMenuItem.Size = new Size(184, 22);
            this.設定日数と比較ToolStripMenuItem.Text = "設定日数と比較";
            this.設定日数と比較ToolStripMenuItem.Click += new EventHandler(this.設定日数と比較ToolStripMenuItem_Click);
            // 
            // Mainlist
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(740, 339);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "Mainlist";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "あれはいつだっけ？";
            this.Load += new EventHandler(this.Mainlist_Load);
            this.SizeChanged += new EventHandler(this.Mainlist_SizeChanged);
            this.FormClosing += new FormClosingEventHandler(this.Mainlist_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((ISupportInitialize)(this.wwtDataSet)).EndInit();
            ((ISupportInitialize)(this.mstKBindingSource)).EndInit();
            ((ISupportInitialize)(this.tblTrBindingSource)).EndInit();
            ((ISupportInitialize)(this.tblPswdBindingSource)).EndInit();
            ((ISupportInitialize)(this.tblCtgBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
