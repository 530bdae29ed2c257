/*
 * License entry dialog with no logic of its own. The user name and two five-character number parts
 * are exposed as internal text boxes for the caller to read. button1 or Enter closes with OK, and
 * button2 or Esc closes with Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace WhenWasThat
{
    public class Lice : Form
    {
        public Lice()
        {
            InitializeComponent();
        }

        private IContainer components = null;
        internal Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        internal TextBox textBox1;
        internal TextBox textBox2;
        internal TextBox textBox3;
        internal Button button1;
        private Button button2;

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
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.textBox3 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "ユーザー名とライセンス番号を入力してください。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Text = "ユーザー名";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(100, 39);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(170, 19);
            this.textBox1.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 72);
            this.label3.Name = "label3";
            this.label3.Text = "ライセンス番号";
            // 
            // textBox2
            // 
            this.textBox2.Location = new Point(100, 69);
            this.textBox2.MaxLength = 5;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(75, 19);
            this.textBox2.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(180, 72);
            this.label4.Name = "label4";
            this.label4.Text = "-";
            // 
            // textBox3
            // 
            this.textBox3.Location = new Point(195, 69);
            this.textBox3.MaxLength = 5;
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(75, 19);
            this.textBox3.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(114, 105);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "登録";
            // 
            // button2
            // 
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(195, 105);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "キャンセル";
            // 
            // Lice
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(290, 140);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Lice";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ライセンス登録";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
