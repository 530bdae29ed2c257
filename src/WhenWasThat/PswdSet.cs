/*
 * Shows two masked entry boxes. When OK is pressed and both hold the same text, it writes that
 * text into the password row of the caller's data set and closes with OK. On a mismatch it shows
 * an error and stays open.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace WhenWasThat
{
    public class PswdSet : Form
    {
        /// <summary>
        /// Set by the caller before the dialog is shown; buttonOK_Click writes through its data
        /// set.
        /// </summary>
        internal Mainlist frmMain;
        public PswdSet()
        {
            InitializeComponent();
        }
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (textBox1.Text != textBox2.Text)
            {
                MessageBox.Show("確認用のパスワードが一致しません。", "Error");
                return;
            }
            // Only the first row of tblPswd is written, so the table must already hold a row; two
            // empty entries store an empty string.
            DataRow row = frmMain.wwtDataSet.tblPswd.Rows[0];
            row.BeginEdit();
            row["pswd"] = textBox1.Text;
            row.EndEdit();
            this.DialogResult = DialogResult.OK;
        }

        private IContainer components = null;
        private Label label1;
        private Label label2;
        private TextBox textBox1;
        private TextBox textBox2;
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
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "新しいパスワード（空欄で解除）";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 63);
            this.label2.Name = "label2";
            this.label2.Text = "確認のためもう一度";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(14, 35);
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new Size(220, 19);
            this.textBox1.TabIndex = 0;
            // 
            // textBox2
            // 
            this.textBox2.Location = new Point(14, 83);
            this.textBox2.Name = "textBox2";
            this.textBox2.PasswordChar = '*';
            this.textBox2.Size = new Size(220, 19);
            this.textBox2.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(78, 115);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(159, 115);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "キャンセル";
            // 
            // PswdSet
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(250, 150);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PswdSet";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "パスワード設定";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
