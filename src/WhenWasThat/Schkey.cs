/*
 * A search dialog whose OK and Cancel buttons close it through their DialogResult settings; the
 * caller sets Ft before showing it and reads textBox1 afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace WhenWasThat
{
    public class Schkey : Form
    {
        internal Mainlist frmMain;
        internal Font Ft;
        public Schkey()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Ft is applied at Load, so it must be assigned before the dialog is shown.
        /// </summary>
        private void Schkey_Load(object sender, EventArgs e)
        {
            textBox1.Font = Ft;
        }

        private IContainer components = null;
        private Label label1;
        internal TextBox textBox1;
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
            this.textBox1 = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "事柄に含まれる文字（空欄ですべて表示）";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(14, 35);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(250, 19);
            this.textBox1.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(108, 70);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(189, 70);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "キャンセル";
            // 
            // Schkey
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(280, 105);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Schkey";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "検索";
            this.Load += new EventHandler(this.Schkey_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
