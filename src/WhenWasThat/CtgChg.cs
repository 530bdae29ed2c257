/*
 * Modal dialog that lists the categories of the owning Mainlist's tblCtg, sorted by jun ascending,
 * and returns the chosen list position through selIndx when OK is pressed. The caller must set
 * frmM and Ft before showing it, because the Load handler reads both.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace WhenWasThat
{
    public class CtgChg : Form
    {
        internal Mainlist frmM;
        internal Font Ft;
        /// <summary>
        /// Position in the jun-sorted list, not a category ID. It is written only by the OK
        /// handler.
        /// </summary>
        internal int selIndx;
        public CtgChg()
        {
            InitializeComponent();
        }
        private void CtgChg_Load(object sender, EventArgs e)
        {
            comboBoxCtg.Font = Ft;
            DataView dVctg = new DataView(frmM.wwtDataSet.tblCtg, "", "jun ASC", DataViewRowState.CurrentRows);
            for (int i = 0; i < dVctg.Count; i++)
            {
                comboBoxCtg.Items.Add(dVctg[i]["CtgName"].ToString());
            }
            // With the DropDownList style the user cannot clear this selection, so OK never yields
            // -1.
            comboBoxCtg.SelectedIndex = 0;
        }
        private void buttonOK_Click(object sender, EventArgs e)
        {
            selIndx = comboBoxCtg.SelectedIndex;
            // Assigning DialogResult closes the modal dialog. Cancel needs no handler because
            // buttonCancel carries its own DialogResult.
            this.DialogResult = DialogResult.OK;
        }

        private IContainer components = null;
        private Label label1;
        private ComboBox comboBoxCtg;
        private Button buttonOK;
        private Button buttonCancel;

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
            this.comboBoxCtg = new ComboBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "移動先のカテゴリー";
            // 
            // comboBoxCtg
            // 
            this.comboBoxCtg.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCtg.Location = new Point(14, 35);
            this.comboBoxCtg.Name = "comboBoxCtg";
            this.comboBoxCtg.Size = new Size(220, 20);
            this.comboBoxCtg.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(78, 70);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(159, 70);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "キャンセル";
            // 
            // CtgChg
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(250, 105);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxCtg);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CtgChg";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "一括カテゴリー変更";
            this.Load += new EventHandler(this.CtgChg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
