/*
 * Edits the Mainlist's tblCtg in place by adding, renaming, reordering and deleting categories.
 * Each change is written straight into the DataTable, and then Dsplist rebuilds dVctg and the list
 * box so that list indexes and view positions line up again. Display order comes only from the jun
 * column, so reordering swaps jun values instead of moving rows. Closing always reports OK,
 * whatever was done. frmM and Ft must be set before the form loads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace WhenWasThat
{
    public class CtgList : Form
    {
        internal Mainlist frmM;
        internal Font Ft;
        /// <summary>
        /// Every handler relies on list box index i referring to dVctg[i]. That holds only right
        /// after Dsplist, which is why each change ends with a Dsplist call.
        /// </summary>
        DataView dVctg;
        public CtgList()
        {
            InitializeComponent();
        }
        private void CtgList_Load(object sender, EventArgs e)
        {
            listBoxCtg.Font = Ft;
            textBoxName.Font = Ft;
            Dsplist();
        }
        private void Dsplist()
        {
            listBoxCtg.Items.Clear();
            // A fresh view picks up new jun order and new rows. The CurrentRows filter drops
            // deleted rows.
            dVctg = new DataView(frmM.wwtDataSet.tblCtg, "", "jun ASC", DataViewRowState.CurrentRows);
            for (int i = 0; i < dVctg.Count; i++)
            {
                listBoxCtg.Items.Add(dVctg[i]["CtgName"].ToString());
            }
        }
        private void listBoxCtg_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxCtg.SelectedIndex >= 0)
            {
                // Copies the selected name into the text box, so the rename button can apply an
                // edited version.
                textBoxName.Text = dVctg[listBoxCtg.SelectedIndex]["CtgName"].ToString();
            }
        }
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            DataTable tblCtg = frmM.wwtDataSet.tblCtg;
            // On an empty table Compute returns DBNull, which the next lines check for.
            object maxId = tblCtg.Compute("MAX(ID)", "");
            object maxJun = tblCtg.Compute("MAX(jun)", "");
            DataRow row = tblCtg.NewRow();
            // The new ID is one past the current maximum, or 0 when the table is empty. For
            // example, IDs 0, 1 and 4 give 5. jun is derived the same way, so the new category
            // sorts last.
            row["ID"] = maxId == DBNull.Value ? 0 : Convert.ToInt32(maxId) + 1;
            row["CtgName"] = textBoxName.Text;
            row["jun"] = maxJun == DBNull.Value ? 0 : Convert.ToInt32(maxJun) + 1;
            tblCtg.Rows.Add(row);
            Dsplist();
            // Because the new jun is the largest, the added row lands at the end of the rebuilt
            // view, and the last index selects it.
            listBoxCtg.SelectedIndex = listBoxCtg.Items.Count - 1;
        }
        private void buttonChg_Click(object sender, EventArgs e)
        {
            int index = listBoxCtg.SelectedIndex;
            if (index < 0)
            {
                MessageBox.Show("選択されていません。", "Error");
                return;
            }
            // Writes through the DataRowView into the table row. The view sorts by jun, so a
            // rename does not move the row and the same index can be reselected.
            dVctg[index]["CtgName"] = textBoxName.Text;
            Dsplist();
            listBoxCtg.SelectedIndex = index;
        }
        private void buttonUp_Click(object sender, EventArgs e)
        {
            MoveCtg(-1);
        }
        private void buttonDown_Click(object sender, EventArgs e)
        {
            MoveCtg(1);
        }
        //選択したカテゴリーと隣のカテゴリーの順番を入れ替える
        private void MoveCtg(int step)
        {
            int index = listBoxCtg.SelectedIndex;
            if (index < 0)
            {
                MessageBox.Show("選択されていません。", "Error");
                return;
            }
            // step is -1 for up and +1 for down. A move past either end is ignored without a
            // message.
            int other = index + step;
            if (other < 0 || other >= dVctg.Count)
            {
                return;
            }
            DataRow row = dVctg[index].Row;
            DataRow otherRow = dVctg[other].Row;
            // Swaps the two rows' jun values. For example, rows at jun 2 and 3 become 3 and 2, so
            // after Dsplist the selection follows the moved row to position other.
            object jun = row["jun"];
            row["jun"] = otherRow["jun"];
            otherRow["jun"] = jun;
            Dsplist();
            listBoxCtg.SelectedIndex = other;
        }
        private void buttonDel_Click(object sender, EventArgs e)
        {
            int index = listBoxCtg.SelectedIndex;
            if (index < 0)
            {
                MessageBox.Show("選択されていません。", "Error");
                return;
            }
            // Blocks deletion while any mstK row has a ctgID equal to this category's ID, so no
            // item is left pointing at a removed category.
            if (frmM.wwtDataSet.mstK.Select("ctgID=" + dVctg[index]["ID"].ToString()).Length > 0)
            {
                MessageBox.Show("このカテゴリーに属する事柄があるため削除できません。", "Error");
                return;
            }
            // The row becomes Deleted, or is removed outright if it was only added, so the
            // CurrentRows view in Dsplist leaves it out.
            dVctg[index].Delete();
            Dsplist();
        }
        private void CtgList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Forces OK for every way of closing: the close button, Esc or the title bar.
            this.DialogResult = DialogResult.OK;
        }

        private IContainer components = null;
        private ListBox listBoxCtg;
        private TextBox textBoxName;
        private Button buttonAdd;
        private Button buttonChg;
        private Button buttonUp;
        private Button buttonDown;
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
            this.listBoxCtg = new ListBox();
            this.textBoxName = new TextBox();
            this.buttonAdd = new Button();
            this.buttonChg = new Button();
            this.buttonUp = new Button();
            this.buttonDown = new Button();
            this.buttonDel = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            // 
            // listBoxCtg
            // 
            this.listBoxCtg.Location = new Point(12, 12);
            this.listBoxCtg.Name = "listBoxCtg";
            this.listBoxCtg.Size = new Size(200, 220);
            this.listBoxCtg.TabIndex = 0;
            this.listBoxCtg.SelectedIndexChanged += new EventHandler(this.listBoxCtg_SelectedIndexChanged);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new Point(12, 240);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(200, 19);
            this.textBoxName.TabIndex = 1;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new Point(222, 238);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(75, 23);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "追加";
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // buttonChg
            // 
            this.buttonChg.Location = new Point(222, 12);
            this.buttonChg.Name = "buttonChg";
            this.buttonChg.Size = new Size(75, 23);
            this.buttonChg.TabIndex = 3;
            this.buttonChg.Text = "名前変更";
            this.buttonChg.Click += new EventHandler(this.buttonChg_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.Location = new Point(222, 50);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new Size(75, 23);
            this.buttonUp.TabIndex = 4;
            this.buttonUp.Text = "上へ";
            this.buttonUp.Click += new EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Location = new Point(222, 79);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new Size(75, 23);
            this.buttonDown.TabIndex = 5;
            this.buttonDown.Text = "下へ";
            this.buttonDown.Click += new EventHandler(this.buttonDown_Click);
            // 
            // buttonDel
            // 
            this.buttonDel.Location = new Point(222, 117);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new Size(75, 23);
            this.buttonDel.TabIndex = 6;
            this.buttonDel.Text = "削除";
            this.buttonDel.Click += new EventHandler(this.buttonDel_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = DialogResult.OK;
            this.buttonClose.Location = new Point(222, 275);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "閉じる";
            // 
            // CtgList
            // 
            this.CancelButton = this.buttonClose;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(310, 310);
            this.Controls.Add(this.listBoxCtg);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonChg);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonDel);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CtgList";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "カテゴリー編集";
            this.Load += new EventHandler(this.CtgList_Load);
            this.FormClosing += new FormClosingEventHandler(this.CtgList_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
