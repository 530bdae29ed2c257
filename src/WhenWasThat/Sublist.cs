/*
 * Shows the records of one item, newest first, with the interval since the previous record, and
 * lets the user add, change or delete them. Each edit goes into the shared tblTr and is followed
 * by Renumber. Renumber recomputes numbers and intervals in date order, writes the item's last
 * date and average interval into mstK, and redraws the list. The list rows and dVTr share one
 * order, so a selected index finds its row in dVTr.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace WhenWasThat
{
    public class Sublist : Form
    {
        internal Mainlist frmMain;
        internal Font Ft;
        /// <summary>
        /// Column widths applied at Load along with Ft; the caller sets them before the form is
        /// shown.
        /// </summary>
        internal int datewdth;
        internal int diffwdth;
        internal int tukiflg;//0:年と日;1:年と月と日
        long kID;
        /// <summary>
        /// Rebuilt by each Dsplist in the same kno DESC order as the list rows, so list row i is
        /// dVTr[i].
        /// </summary>
        DataView dVTr;
        public Sublist(long id)
        {
            kID = id;
            InitializeComponent();
        }
        private void Sublist_Load(object sender, EventArgs e)
        {
            listView1.Font = Ft;
            columnHeader1.Width = datewdth;
            columnHeader2.Width = diffwdth;
            Dsplist();
        }
        private void Dsplist()
        {
            listView1.Items.Clear();
            // Sorted by descending kno, which Renumber assigns in date order, so the latest date
            // comes first.
            dVTr = new DataView(frmMain.wwtDataSet.tblTr, "kID=" + kID.ToString(), "kno DESC", DataViewRowState.CurrentRows);
            for (int i = 0; i < dVTr.Count; i++)
            {
                string dateText = string.Format("{0:yy/MM/dd(ddd)}", Convert.ToDateTime(dVTr[i]["kdate"]));
                long diff = Convert.ToInt64(dVTr[i]["diff"]);
                string diffText = "";
                if (tukiflg == 0)
                {
                    // With tukiflg 0 a year counts as 365 days: 400 gives 1年と35日.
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
                    string yearText = "", monthText = "";
                    // Otherwise a year counts as 360 days and a month as 30, and a zero year or
                    // month part is left out: 400 gives 1年と1ヵ月と10日, 45 gives 1ヵ月と15日.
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
                    diffText = yearText + monthText + days.ToString() + "日";
                }
                listView1.Items.Add(new ListViewItem(new string[] { dateText, diffText, dVTr[i]["memo"].ToString() }));
            }
        }
        //日付順に番号・前回からの日数を振り直し、事柄の最終日・平均日数を更新
        private void Renumber()
        {
            // Sorted by date and then by ID, so records on the same day keep the order in which
            // buttonAdd numbered them; CurrentRows leaves deleted rows out.
            DataView trView = new DataView(frmMain.wwtDataSet.tblTr, "kID=" + kID.ToString(), "kdate ASC,ID ASC", DataViewRowState.CurrentRows);
            for (int i = 0; i < trView.Count; i++)
            {
                DataRowView rv = trView[i];
                long diff = 0;
                if (i > 0)
                {
                    // The first record's interval stays 0; each later one is the days since the
                    // record before it.
                    diff = Convert.ToDateTime(rv["kdate"]).Subtract(Convert.ToDateTime(trView[i - 1]["kdate"])).Days;
                }
                rv.BeginEdit();
                rv["kno"] = i + 1;
                rv["diff"] = diff;
                rv.EndEdit();
            }
            // Looks the item up by its ID key. lastdate is reset to DBNull and avday to 0 first,
            // and these values stay when there are no records or fewer than two.
            DataRow kRow = frmMain.wwtDataSet.mstK.Rows.Find(kID);
            kRow.BeginEdit();
            kRow["lastdate"] = DBNull.Value;
            kRow["avday"] = 0;
            if (trView.Count > 0)
            {
                kRow["lastdate"] = trView[trView.Count - 1]["kdate"];
            }
            if (trView.Count >= 2)
            {
                DateTime first = Convert.ToDateTime(trView[0]["kdate"]);
                DateTime last = Convert.ToDateTime(trView[trView.Count - 1]["kdate"]);
                // Average interval in whole days: records on days 0, 10 and 25 give 25 / 2 = 12.
                kRow["avday"] = last.Subtract(first).Days / (trView.Count - 1);
            }
            kRow.EndEdit();
            Dsplist();
        }
        /// <summary>
        /// Copies the selected record into the date and memo fields, so Change and Add start from
        /// its values.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count == 0)
            {
                return;
            }
            DataRowView rv = dVTr[listView1.SelectedIndices[0]];
            dateTimePicker1.Value = Convert.ToDateTime(rv["kdate"]);
            textBoxMemo.Text = rv["memo"].ToString();
        }
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            DataTable tblTr = frmMain.wwtDataSet.tblTr;
            // Compute returns DBNull on an empty table, which gives ID 1; otherwise the new ID is
            // one past the highest.
            object maxId = tblTr.Compute("MAX(ID)", "");
            DataRow row = tblTr.NewRow();
            row["ID"] = maxId == DBNull.Value ? 1 : Convert.ToInt32(maxId) + 1;
            row["kID"] = kID;
            // Only the date part is stored, so the intervals that Renumber takes are whole days.
            row["kdate"] = dateTimePicker1.Value.Date;
            row["memo"] = textBoxMemo.Text;
            tblTr.Rows.Add(row);
            Renumber();
        }
        private void buttonChg_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count == 0)
            {
                MessageBox.Show("選択されていません。", "Error");
                return;
            }
            DataRowView rv = dVTr[listView1.SelectedIndices[0]];
            rv.BeginEdit();
            rv["kdate"] = dateTimePicker1.Value.Date;
            rv["memo"] = textBoxMemo.Text;
            rv.EndEdit();
            Renumber();
        }
        private void buttonDel_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count == 0)
            {
                MessageBox.Show("選択されていません。", "Error");
                return;
            }
            if (MessageBox.Show("選択した記録を削除します。よろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            // Deleting through dVTr acts on the row in tblTr; Renumber then renumbers the
            // remaining records and recomputes their intervals.
            dVTr[listView1.SelectedIndices[0]].Delete();
            Renumber();
        }

        private IContainer components = null;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private DateTimePicker dateTimePicker1;
        private TextBox textBoxMemo;
        private Label label1;
        private Label label2;
        private Button buttonAdd;
        private Button buttonChg;
        private Button buttonDel;
        private Button buttonClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.dateTimePicker1 = new DateTimePicker();
            this.textBoxMemo = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.buttonAdd = new Button();
            this.buttonChg = new Button();
            this.buttonDel = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(12, 12);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(456, 220);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.SelectedIndexChanged += new EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "日付";
            this.columnHeader1.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "前回の間隔";
            this.columnHeader2.TextAlign = HorizontalAlignment.Right;
            this.columnHeader2.Width = 66;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "メモ";
            this.columnHeader3.Width = 280;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 245);
            this.label1.Name = "label1";
            this.label1.Text = "日付";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new Point(50, 241);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new Size(140, 19);
            this.dateTimePicker1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 275);
            this.label2.Name = "label2";
            this.label2.Text = "メモ";
            // 
            // textBoxMemo
            // 
            this.textBoxMemo.Location = new Point(50, 271);
            this.textBoxMemo.Name = "textBoxMemo";
            this.textBoxMemo.Size = new Size(418, 19);
            this.textBoxMemo.TabIndex = 2;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new Point(50, 305);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(75, 23);
            this.buttonAdd.TabIndex = 3;
            this.buttonAdd.Text = "追加";
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // buttonChg
            // 
            this.buttonChg.Location = new Point(131, 305);
            this.buttonChg.Name = "buttonChg";
            this.buttonChg.Size = new Size(75, 23);
            this.buttonChg.TabIndex = 4;
            this.buttonChg.Text = "変更";
            this.buttonChg.Click += new EventHandler(this.buttonChg_Click);
            // 
            // buttonDel
            // 
            this.buttonDel.Location = new Point(212, 305);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new Size(75, 23);
            this.buttonDel.TabIndex = 5;
            this.buttonDel.Text = "削除";
            this.buttonDel.Click += new EventHandler(this.buttonDel_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new Point(393, 305);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "閉じる";
            // 
            // Sublist
            // 
            this.CancelButton = this.buttonClose;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(480, 340);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxMemo);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonChg);
            this.Controls.Add(this.buttonDel);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Sublist";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "履歴";
            this.Load += new EventHandler(this.Sublist_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
