/*
 * Dialog that creates or edits one mstK row: name, kana, ctgID, fcolor and lmt. sID picks the
 * mode: -10 creates a new row, and any other value is looked up by primary key and loaded into the
 * controls. The category combo is filled from tblCtg sorted by jun, so combo index i maps to
 * dVctg[i]. On OK the row is written back and selComboIndx is set for the caller. frmM, Ft and sID
 * must be set before showing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace WhenWasThat
{
    public class KmstEdit : Form
    {
        internal Mainlist frmM;
        internal Font Ft;
        internal long sID;//-10:新規
        internal int selComboIndx;
        DataView dVctg;
        /// <summary>
        /// Text colour as a 32-bit ARGB int, the same form stored in the fcolor column. It starts
        /// as black.
        /// </summary>
        int fcolor;
        public KmstEdit()
        {
            InitializeComponent();
        }
        private void KmstEdit_Load(object sender, EventArgs e)
        {
            textBoxName.Font = Ft;
            textBoxKana.Font = Ft;
            dVctg = new DataView(frmM.wwtDataSet.tblCtg, "", "jun ASC", DataViewRowState.CurrentRows);
            for (int i = 0; i < dVctg.Count; i++)
            {
                comboBoxCtg.Items.Add(dVctg[i]["CtgName"].ToString());
            }
            if (comboBoxCtg.Items.Count > 0)
            {
                comboBoxCtg.SelectedIndex = 0;
            }
            fcolor = Color.Black.ToArgb();
            if (sID != -10)
            {
                // Rows.Find looks the row up by mstK's primary key. sID must match an existing row
                // here.
                DataRow kRow = frmM.wwtDataSet.mstK.Rows.Find(sID);
                textBoxName.Text = kRow["name"].ToString();
                textBoxKana.Text = kRow["kana"].ToString();
                // Selects the category whose ID equals the item's ctgID. If none matches, the
                // first category chosen above stays selected.
                for (int i = 0; i < dVctg.Count; i++)
                {
                    if (Convert.ToInt64(dVctg[i]["ID"]) == Convert.ToInt64(kRow["ctgID"]))
                    {
                        comboBoxCtg.SelectedIndex = i;
                    }
                }
                fcolor = Convert.ToInt32(kRow["fcolor"]);
                // The stored lmt must lie within the control's 0 to 99999 range, or assigning
                // Value throws.
                numericUpDownLmt.Value = Convert.ToDecimal(kRow["lmt"]);
            }
            textBoxName.ForeColor = Color.FromArgb(fcolor);
        }
        private void buttonColor_Click(object sender, EventArgs e)
        {
            // Opens the picker on the current colour. Cancelling leaves fcolor and the preview
            // unchanged.
            colorDialog1.Color = Color.FromArgb(fcolor);
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                fcolor = colorDialog1.Color.ToArgb();
                textBoxName.ForeColor = colorDialog1.Color;
            }
        }
        private void buttonOK_Click(object sender, EventArgs e)
        {
            DataTable mstK = frmM.wwtDataSet.mstK;
            if (comboBoxCtg.SelectedIndex < 0)
            {
                MessageBox.Show("選択されていません。", "Error");
                return;
            }
            long ctgID = Convert.ToInt64(dVctg[comboBoxCtg.SelectedIndex]["ID"]);
            DataRow kRow;
            if (sID == -10)
            {
                object maxId = mstK.Compute("MAX(ID)", "");
                kRow = mstK.NewRow();
                // A new row gets an ID one past the maximum, or 1 for an empty table. avday starts
                // at 0.
                kRow["ID"] = maxId == DBNull.Value ? 1 : Convert.ToInt32(maxId) + 1;
                kRow["avday"] = 0;
            }
            else
            {
                kRow = mstK.Rows.Find(sID);
            }
            kRow.BeginEdit();
            // jun is recomputed only for a new row or a category change, which puts the item last
            // within the target category. For example, if that category's items have jun 0 to 3,
            // the item gets 4. Editing within the same category keeps its position.
            if (sID == -10 || Convert.ToInt64(kRow["ctgID"]) != ctgID)
            {
                // This runs before ctgID is assigned below, so an existing row still carries its
                // old ctgID and is not counted in the target category's maximum.
                object maxJun = mstK.Compute("MAX(jun)", "ctgID=" + ctgID.ToString());
                kRow["jun"] = maxJun == DBNull.Value ? 0 : Convert.ToInt32(maxJun) + 1;
            }
            kRow["name"] = textBoxName.Text;
            kRow["kana"] = textBoxKana.Text;
            kRow["ctgID"] = ctgID;
            kRow["fcolor"] = fcolor;
            kRow["lmt"] = numericUpDownLmt.Value;
            kRow.EndEdit();
            if (sID == -10)
            {
                // A new row joins the table only after every field is set and EndEdit has run.
                mstK.Rows.Add(kRow);
            }
            // Stored one-based: picking the first category yields 1.
            selComboIndx = comboBoxCtg.SelectedIndex + 1;
            this.DialogResult = DialogResult.OK;
        }

        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox textBoxName;
        private TextBox textBoxKana;
        private ComboBox comboBoxCtg;
        private NumericUpDown numericUpDownLmt;
        private Button buttonColor;
        private Button buttonOK;
        private Button buttonCancel;
        private ColorDialog colorDialog1;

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
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.textBoxName = new TextBox();
            this.textBoxKana = new TextBox();
            this.comboBoxCtg = new ComboBox();
            this.numericUpDownLmt = new NumericUpDown();
            this.buttonColor = new Button();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.colorDialog1 = new ColorDialog();
            ((ISupportInitialize)(this.numericUpDownLmt)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "事柄";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new Point(90, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(220, 19);
            this.textBoxName.TabIndex = 0;
            // 
            // buttonColor
            // 
            this.buttonColor.Location = new Point(316, 10);
            this.buttonColor.Name = "buttonColor";
            this.buttonColor.Size = new Size(60, 23);
            this.buttonColor.TabIndex = 1;
            this.buttonColor.Text = "文字色";
            this.buttonColor.Click += new EventHandler(this.buttonColor_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Text = "よみ";
            // 
            // textBoxKana
            // 
            this.textBoxKana.Location = new Point(90, 42);
            this.textBoxKana.Name = "textBoxKana";
            this.textBoxKana.Size = new Size(220, 19);
            this.textBoxKana.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 75);
            this.label3.Name = "label3";
            this.label3.Text = "カテゴリー";
            // 
            // comboBoxCtg
            // 
            this.comboBoxCtg.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCtg.Location = new Point(90, 72);
            this.comboBoxCtg.Name = "comboBoxCtg";
            this.comboBoxCtg.Size = new Size(220, 20);
            this.comboBoxCtg.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 105);
            this.label4.Name = "label4";
            this.label4.Text = "設定日数";
            // 
            // numericUpDownLmt
            // 
            this.numericUpDownLmt.Location = new Point(90, 102);
            this.numericUpDownLmt.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownLmt.Name = "numericUpDownLmt";
            this.numericUpDownLmt.Size = new Size(80, 19);
            this.numericUpDownLmt.TabIndex = 4;
            this.numericUpDownLmt.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(220, 140);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(301, 140);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "キャンセル";
            // 
            // KmstEdit
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(390, 175);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonColor);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxKana);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBoxCtg);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.numericUpDownLmt);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KmstEdit";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "事柄マスタ";
            this.Load += new EventHandler(this.KmstEdit_Load);
            ((ISupportInitialize)(this.numericUpDownLmt)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
